/*
 * Plays the player's Animator states in response to EasyJoystick events from the "PlayerControl"
 * joystick. The clip is picked from the vertical axis size and the shared crouch flag. Handlers
 * are subscribed while enabled and removed on disable and destroy. Shared health is watched each
 * frame to raise the level-over flag, and street lights the character controller bumps are
 * released to physics.
 */
using UnityEngine;
using System.Collections;

public class JoystickEvent : MonoBehaviour {
	public Transform Player;
	bool iGround;
	bool levelFailStarted;

	void Awake()
	{
		Player = this.gameObject.transform;
	}

	void Update () {
		// Once the player is out of health, the level fails two seconds later.
		if (GlobalGameHandler.damage_player <= 0f && !levelFailStarted) {
			// Setting the flag keeps the coroutine from restarting every frame while health stays
			// at or below zero.
			levelFailStarted = true;
			StartCoroutine (waitForLevelFail ());
		}
	}
	
	void OnEnable()
	{
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}

	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}

	void On_JoystickMoveEnd(MovingJoystick move)
	{
		// Release uses >= 0, so at exactly zero health the idle or crouch pose still plays, while
		// move events need health above zero.
		if(move.joystickName == "PlayerControl" && GlobalGameHandler.damage_player>=0f && !Crouch.crouching){
			Player.GetComponent<Animator>().Play("Idle");
		}
		if(move.joystickName == "PlayerControl" && GlobalGameHandler.damage_player>=0f && Crouch.crouching){
			Player.GetComponent<Animator>().Play("Take 001");
		}
	}
   
	public void On_JoystickMove(MovingJoystick move)
	{
		if (move.joystickName == "PlayerControl" && GlobalGameHandler.damage_player>0f )
		{
			if (Mathf.Abs (move.joystickAxis.y)>0f && Crouch.crouching ){
				Player.GetComponent<Animator>().Play("Crouch_Walk_Forward_DH");
			}
			// Only vertical magnitude counts: y of 0.3 plays Walk and 0.7 plays Run.
			if (Mathf.Abs (move.joystickAxis.y)>0f && Mathf.Abs (move.joystickAxis.y) <0.5 && !Crouch.crouching && GlobalGameHandler.damage_player>0f){
				Player.GetComponent<Animator>().Play("Walk");
			}else if (Mathf.Abs (move.joystickAxis.y)>=0.5 && !Crouch.crouching && GlobalGameHandler.damage_player>0f){

				Player.GetComponent<Animator>().Play("Run");
			}
		}
	}

	void OnControllerColliderHit(ControllerColliderHit hit){

		if(hit.collider.tag == "StreetLight" && hit.collider.gameObject.GetComponent<Rigidbody>() != null){
			// Turning off kinematic lets physics move the light.
			hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
	}

	
	IEnumerator waitForLevelFail(){
		yield return new WaitForSeconds(2f);
		GlobalGameHandler.LevelOverFlag = true;
	}

	public void RestCar(){

	}
}
