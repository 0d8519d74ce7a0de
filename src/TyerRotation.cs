using UnityEngine;

/// <summary>
/// Spins an enemy car's tyres while it lives; EnemyHealthController removes it when the car dies.
/// </summary>
public class TyerRotation : MonoBehaviour
{
	public Transform[] tyres;
	public float speed = 360f;
	void Update ()
	{
		foreach (Transform tyre in tyres)
		{
			tyre.Rotate (speed * Time.deltaTime, 0, 0);
		}
	}
}
