/*
 * Shows a rescue button while the collider named "Main Player" stays in this trigger and no rescue
 * has happened yet. Pressing it turns on RescueMode and sets the static Rescued flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowMe : MonoBehaviour
{
	public static bool Rescued = false;
	public GameObject RescueButton;
	void Awake ()
	{
		Debug.Log ("in awake");
		RescueButton.SetActive (false);
	}//Ends Awake
	
	void Start ()
	{
		Debug.Log ("in start");
	}//Ends Start
	void Update ()
	{
	
	}
	void OnTriggerStay (Collider other)
	{ 
		if (other.name == "Main Player") {
			if (Rescued == false) {
				RescueButton.SetActive (true);
			}
		}
	}//End OnTriggerStay 
	/// <summary>
	/// The button hides whenever any collider leaves the trigger, not only the player.
	/// </summary>
	void OnTriggerExit ()
	{
		RescueButton.SetActive (false);
	}
	public void EnableRescue()
	{
		BuutonFunctionHandler.parkSpot.SetActive(true);
		GetComponent<RescueMode> ().enabled = true;
		RescueButton.SetActive (false);
		Rescued = true;
	}
}
