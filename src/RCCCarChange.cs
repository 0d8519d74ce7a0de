/*
 * Switches the player between on-foot and car control through static flags shared with other
 * classes. Awake turns off control and engine on every RCCCarControllerV2 in the scene. Each
 * frame, Update either hands BuutonFunctionHandler.CarObject the control, camera and car panels,
 * or, unless a level-end flag is set, restores the player and robot panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RCCCarChange : MonoBehaviour
{

    private GameObject[] objects = null;
    private GameObject activeObject = null;
    private int activeObjectIdx = 0;
    private Camera mainCamera;
    public GameObject carSittingButton;
    public GameObject carUseButton;

    public static bool carSelectButton;
    public static bool selectScreen;

    public Vector3 cameraOffset = new Vector3(10f, -70f, 0f);

    public GameObject player;
    public GameObject[] carControls;
    public GameObject robotControls;

    public static bool hulkSelected=true;
    public GameObject Hostage;
    private RCCCarCamera rccCarCamera;

    void Awake()
    {

        var cars = FindObjectsOfType<RCCCarControllerV2>();
        objects = new GameObject[cars.Length];


        for (int i = 0; i < cars.Length; i++)
            objects[i] = cars[i].gameObject;



        foreach (var obj in objects)
        {
            obj.GetComponent<RCCCarControllerV2>().canControl = false;
            obj.GetComponent<RCCCarControllerV2>().runEngineAtAwake = false;
            obj.GetComponent<RCCCarControllerV2>().engineRunning = false;
        }

        mainCamera = FindObjectOfType<RCCCarCamera>().GetComponent<Camera>();

        // Static fields outlive a scene reload, so they are reset here to start on foot with no
        // car chosen.
        carSelectButton = false;
        selectScreen = false;
        hulkSelected=true;
    }

    void Start()
    {
        // The camera and RCCCamManager are read from this same GameObject, so the script must sit
        // on the camera object.
        rccCarCamera = GetComponent<RCCCarCamera>();

    }
    void Update()
    {
        // hulkSelected only becomes false inside the selectScreen branch below, so the car is
        // enabled from the next frame on, then again every frame while both flags hold.
        if(!hulkSelected && selectScreen && carSelectButton){
            CarContorlEnabled();
        }
         if(selectScreen)
        {
            hulkSelected=false;
             Debug.Log("CarSelectBuuton "+carSelectButton);
             Debug.Log("playerLeaveCar "+ BuutonFunctionHandler.playerLeaveCar);
            if(carSelectButton && !BuutonFunctionHandler.playerLeaveCar)
            {
            }
            if(carSelectButton && !BuutonFunctionHandler.playerLeaveCar && FollowMe.Rescued)
            {
                
                // While the hostage is rescued and the player drives, the hostage is kept 4 units
                // along world X from the car.
                Hostage.transform.position=BuutonFunctionHandler.CarObject.transform.position+new Vector3(4,0,0);
            }
            
        }else{
            if(GlobalGameHandler.LevelSuccessFlag || GlobalGameHandler.LevelOverFlag || GlobalGameHandler.LevelTimesUpFlag)
            {
                return;                
        }else{
            // This runs every frame away from the select screen, so the player and robot panel are
            // reactivated repeatedly.
            ChangeControls();
        }}
    }

    public void ChangeControls(){

        // With no player assigned, only the car-use button is hidden, and the panels and camera
        // stay unchanged.
        if(!player)
        {
            Debug.Log("I m i car");
            carUseButton.SetActive(false);
            return;
        }
        robotControls.SetActive(true);
        foreach(GameObject car in carControls)
        {
            
            car.SetActive(false);
        }
            
        player.SetActive(true);
        // Clearing playerCar stops the camera from following a car.
        rccCarCamera.playerCar = null;


    }

    /// <summary>
    /// Hides every control panel and both car buttons, leaving the player and camera untouched.
    /// </summary>
    public void DisableAllControls()
    {
        Debug.Log(robotControls.tag);
        robotControls.gameObject.SetActive(false);

        foreach (GameObject car in carControls)
        {
            
            car.SetActive(false);
        }


         
        carSittingButton.SetActive(false);
        carUseButton.SetActive(false);
    }
    
    public void CarContorlEnabled()
    {
         if(FollowMe.Rescued)
        {
            Hostage.SetActive(false);
        }
        player.SetActive(false);
        GetComponent<RCCCamManager>().enabled=true;
        robotControls.SetActive(false);
        foreach(GameObject car in carControls)
        {
            
            car.SetActive(true);
        }
        // The mirror of PlayerSelect and ChangeControls: the chosen car gets control, a running
        // engine and the camera.
        BuutonFunctionHandler.CarObject.GetComponent<RCCCarControllerV2>().canControl = true;
        BuutonFunctionHandler.CarObject.GetComponent<RCCCarControllerV2>().runEngineAtAwake = true;
        BuutonFunctionHandler.CarObject.GetComponent<RCCCarControllerV2>().engineRunning = true;
        rccCarCamera.playerCar = BuutonFunctionHandler.CarObject.transform;
    }

}
