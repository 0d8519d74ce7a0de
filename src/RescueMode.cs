using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// FollowMe enables this on the hostage once rescued: while enabled, the hostage follows the
/// player with its NavMeshAgent.
/// </summary>
public class RescueMode : MonoBehaviour
{
	Transform target;
	void Start ()
	{
		target = GameObject.Find ("Main Player").transform;
	}//Ends Start
	void Update ()
	{
		GetComponent<NavMeshAgent> ().destination = target.position;
	}//Ends Update
}
