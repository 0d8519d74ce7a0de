using UnityEngine;

/// <summary>
/// Spins its object about its up axis; EnemyHealthController disables it after an enemy dies.
/// </summary>
public class RotationObject : MonoBehaviour
{
	public float speed = 90f;
	void Update ()
	{
		transform.Rotate (0, speed * Time.deltaTime, 0);
	}
}
