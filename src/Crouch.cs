/*
 * Toggles the player between standing and crouching on each OnClickDown call, resizing its
 * CharacterController capsule and playing a matching Animator state. The static crouching flag is
 * shared by every Crouch instance and reset to false in Start.
 */
using UnityEngine;

public class Crouch : MonoBehaviour

{
public static bool crouching = false;
   
    public GameObject player;
       // Use this for initialization
	void Start () 
	{
        crouching = false;
	}
    public void OnClickDown()
    {
        if (!crouching)
        {
            // The capsule's bottom sits at center minus half the height, so crouching puts it at
            // 0.6 - 0.5 = 0.1.
            player.GetComponent<CharacterController>().center = new Vector3(0, 0.6f, 0);
            player.GetComponent<CharacterController>().height = 1;
            player.GetComponent<Animator>().Play("Take 001");
            crouching = true;
        }
        else
        {
            player.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
            player.GetComponent<CharacterController>().height = 1.89f;
            crouching = false;
            player.GetComponent<Animator>().Play("Idle");
        }
    }



	// Update is called once per frame
	void Update () 
	{
        
	}
}
