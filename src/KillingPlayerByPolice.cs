/*
 * Steers a NavMesh agent after the player each frame, or after CarObject while playerLeaveCar is
 * false. Start sets the speed from the level number, and levels that are not listed keep the
 * agent's configured speed. A coroutine enables MapMarker four seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class KillingPlayerByPolice : MonoBehaviour
{
	public Transform mainPlayer;
	void Start ()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		agent.destination = mainPlayer.position;
		if(GlobalGameHandler.LevelNo==2)
			agent.speed=5.0f;
		else if(GlobalGameHandler.LevelNo==4)
			agent.speed=9.0f;
		else if(GlobalGameHandler.LevelNo==6)
			agent.speed=11.0f;
		else if(GlobalGameHandler.LevelNo==8)
			agent.speed=13.0f;
		else if(GlobalGameHandler.LevelNo==9)
			agent.speed=15.0f;
		StartCoroutine (waitForMapMarker ());
	}//Ends Start
	void Update ()
	{
		if(BuutonFunctionHandler.playerLeaveCar==false)//if player is in car
		{
			Debug.Log("I m in car");
			// While the player is in the car, this line needs CarObject to be non-null.
			GetComponent<NavMeshAgent> ().destination = BuutonFunctionHandler.CarObject.transform.position;
		}
		else
		{
			Debug.Log("I m not in car");
			GetComponent<NavMeshAgent> ().destination = mainPlayer.transform.position;
		}
	
	}
	IEnumerator waitForMapMarker ()
	{
		yield return new WaitForSeconds (4.0f);
		GetComponent<MapMarker>().enabled=true;
	}
}//Ends class
