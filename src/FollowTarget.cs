using UnityEngine;
using UnityEngine.AI;
public class FollowTarget : MonoBehaviour
{
	NavMeshAgent agent;
	public Transform target;
	Vector3 destination;
	bool caught;
	void Awake ()
	{
	
	}//Ends Awake
	
	
	void Start ()
	{
		agent = GetComponent<NavMeshAgent> ();
		destination = agent.destination;
	}//Ends Start
	void Update ()
	{
		// Adjust destination only if the destination
		// is too far away from target.
		if (Vector3.Distance (destination, target.position) > 7.0f) {
			destination = target.position;
			agent.destination = destination;
		}
		// caught latches on the first approach within 6 units, so the capture animations and the
		// 100-degree turn play only once.
		if ((Vector3.Distance (transform.position, target.position) < 6f)) {
			if (caught == false) {
				caught = true;
				GetComponent<Animator> ().Play ("Take 002");
				transform.Rotate (0, 100, 0);
				GameObject.Find ("Main Player").GetComponent<Animator> ().Play ("Captured");
			}
		}
	}//Ends Update
}
