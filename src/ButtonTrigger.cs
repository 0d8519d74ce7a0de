using UnityEngine;

/// <summary>
/// Shows a button while "Main Player" stands in this trigger: by a car the Car_select button,
/// and the car becomes BuutonFunctionHandler.CarObject; at the bomb site the Bomb button.
/// </summary>
public class ButtonTrigger : MonoBehaviour
{
	public bool isCar;
	void OnTriggerStay (Collider other)
	{
		if (other.name == "Main Player") {
			if (isCar) {
				BuutonFunctionHandler.CarObject = gameObject;
			}
			Button ().SetActive (true);
		}
	}//End OnTriggerStay
	void OnTriggerExit ()
	{
		Button ().SetActive (false);
	}
	GameObject Button ()
	{
		return isCar ? BuutonFunctionHandler.carButton : BuutonFunctionHandler.bombButton;
	}
}
