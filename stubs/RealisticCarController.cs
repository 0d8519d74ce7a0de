// Stand-in for the Realistic Car Controller package: the members the scripts use, no driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool canControl;
	public bool runEngineAtAwake;
	public bool engineRunning;
	public bool useAccelerometer;
	public bool useSteeringWheel;

	/// <summary>Applies the control the player chose with the on-screen buttons to this car.</summary>
	public void CarControlGui ()
	{
		useAccelerometer = BuutonFunctionHandler.accelometer;
		useSteeringWheel = BuutonFunctionHandler.steering;
	}
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}

public class RCCCamManager : MonoBehaviour
{
}
