/*
 * Handles the UI buttons that move the player between walking and driving, and shares that state
 * through static fields that other scripts read. Awake looks up scene objects by name and resets
 * the statics. Start hides the car button and the parking spot. CarSelectButton marks the player
 * as in the car, while PlayerSelect puts the player back on foot beside CarObject and stops the
 * car. Awake sets CarObject to null, so it must refer to a car before PlayerSelect runs.
 */
using UnityEngine;

public class BuutonFunctionHandler : MonoBehaviour
{
	public GameObject player;
	public static GameObject CarObject;
	public static GameObject carButton;
	public static GameObject bombButton;
	public GameObject accelometerButton;
	public GameObject steeringButton;
	public static bool accelometer;
	public static bool steering;
	public static bool playerLeaveCar = true;
	public GameObject scriptReferenceVariable;
	public static GameObject parkSpot;
	public GameObject Hostage;

	private bool exit;
	public RCCCarChange rccCarChange;
	public RCCCarControllerV2 rccCarControllerV2;
	void Awake ()
	{
		Debug.Log (gameObject.name);
		// Static fields outlive this instance, so each scene load starts on foot with no car
		// selected.
		playerLeaveCar=true;
		CarObject = null;
		carButton = GameObject.Find ("Car_select");
		parkSpot = GameObject.Find ("parking spot");
		bombButton = GameObject.Find ("Bomb");
		// GameObject.Find only returns active objects, so every button is looked up before it is
		// hidden.
		bombButton.SetActive (false);
		
	}//Ends Awake
	
	void Start ()
	{
		exit = false;
		carButton.SetActive (false);
		parkSpot.SetActive (false);
		
	}//Ends Start
	void Update ()
	{
		if (GlobalGameHandler.LevelNo == 0)
		{
			carButton.SetActive (false);
		}
	}
	public void CarSelectButton()
	{
		parkSpot.SetActive (true);
		// The gate is hidden only on the first press, because once it is inactive a second Find
		// would return null.
		if (exit == false)
		{
			GameObject.Find ("Gate111").SetActive (false);
			exit=true;
		}
		playerLeaveCar = false;
		RCCCarChange.carSelectButton = true;
		RCCCarChange.selectScreen = true;
		RCCCarChange.hulkSelected = false;
		rccCarChange.carSittingButton.SetActive(true);
		Debug.Log(CarObject);
	}
	public void PlayerSelect()
	{
		player.SetActive (true);
		Hostage.SetActive(true);
		// For example, a car at (10, 0, 3) puts the player at (15, 0, 3).
		player.transform.position = CarObject.transform.position + new Vector3(5f,0f,0f);
		RCCCarChange.carSelectButton = false;
		bombButton.SetActive (false);
		playerLeaveCar = true;
		RCCCarChange.selectScreen = false;
		RCCCarChange.hulkSelected = true;
		// Control and the engine are both turned off, so the car stays parked once the player
		// leaves it.
		CarObject.GetComponent<RCCCarControllerV2>().canControl=false;
		CarObject.GetComponent<RCCCarControllerV2>().runEngineAtAwake=false;
		CarObject.GetComponent<RCCCarControllerV2>().engineRunning=false;
		rccCarChange.carSittingButton.SetActive(false);
	}

	public void UseAccelometer()
	{
		accelometer = true;
		rccCarControllerV2.CarControlGui ();
	}
	public void UseSteering()
	{
		steering = true;
		rccCarControllerV2.CarControlGui ();
	}
}
