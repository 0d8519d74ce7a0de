/*
 * Tracks an enemy's health and turns its death into progress on the level's shared target count.
 * Non-car enemies die in Update once healthValue reaches zero. Car enemies die only through
 * OnFire, which KickController calls. Both paths tag the object "Dead", decrement
 * GlobalGameHandler.LevelTargetCount and start waitforLevel, which after delays hides the health
 * bar and raises LevelSuccessFlag when the count reaches zero. GamPlayController watches that flag
 * to show the success panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml.Serialization;
using UnityStandardAssets.Utility;

public class EnemyHealthController : MonoBehaviour {

	public Image health;
	public float healthValue;
	/// <summary>
	/// Latch set by the non-car death path so later frames with health still at or below zero do
	/// not decrement the target count again.
	/// </summary>
	public bool isHealthZero;
	public bool IsHeli,isRobot;

	public bool IsCar;
	public GameObject[] fire;
	public GameObject[] Nos;
	GameObject Sparks;
	// Use this for initialization
	void Start () {
		foreach (GameObject s in fire)
		{
			s.SetActive(false);
		}
		healthValue = 100;
		health.fillAmount = (1);
	

	}

	
	// Update is called once per frame
	void Update () {
		// Cars are excluded here because their death is handled in OnFire.
		if (healthValue <= 0 && !isHealthZero && !IsCar) {
			transform.tag="Dead";
			if (IsHeli) {
				StartCoroutine (waitfoRotate());
			}
			GlobalGameHandler.LevelTargetCount--;
			isHealthZero=true;
			StartCoroutine (waitforLevel());
		}
	
	
	
	}
	IEnumerator waitfoRotate()
	{
		yield return new WaitForSeconds(5);
		// The fire array needs at least three entries: index 2 turns on 5 s after death, and
		// indices 0 and 1 are switched off 8 s after that.
		fire[2].SetActive(true);
		yield return new WaitForSeconds(8);
		fire[0].SetActive(false);
		fire[1].SetActive(false);
	}
	/// <summary>
	/// Only car enemies react to this call. Their mover and wheel components are removed and the
	/// object is destroyed one second later, so waitforLevel runs on GamPlayController, which outlives it.
	/// </summary>
	public void OnFire()
	{
		Debug.Log("I m in OnFire Function");
		if (IsCar) {
			transform.tag="Dead";
			try
			{
				transform.GetChild(1).gameObject.GetComponent<RotateTurret1>().enabled=false;
			}
			catch
			{}
			Destroy(GetComponent<hoMove>());
			Destroy(GetComponent<TyerRotation>());

			GlobalGameHandler.LevelTargetCount--;
			Destroy(gameObject,1);
			FindObjectOfType<GamPlayController>().StartCoroutine(waitforLevel());
		}
	}
	/// <summary>
	/// Runs for 8 s in total. Failures such as a missing fourth child are swallowed so the
	/// target-count check still runs, 7 s after death.
	/// </summary>
	IEnumerator waitforLevel()
	{
		yield return new WaitForSeconds(2);
		try
		{
			// The health Image's grandparent is taken as the bar's root object.
			health.gameObject.transform.parent.parent.gameObject.SetActive(false);
			this.transform.GetChild(3).gameObject.SetActive(true);	
		}
		catch
		{
		}
		yield return new WaitForSeconds(5);
		try
		{
			if(GetComponent<RotationObject>()!=null)
			{
				GetComponent<RotationObject>().enabled=false;
			}
		}
		catch{
		}





		// The success flag is set only once the last enemy's coroutine reaches this point, and it
		// is never set twice.
		if (GlobalGameHandler.LevelTargetCount == 0 && !GlobalGameHandler.LevelSuccessFlag) {
			GlobalGameHandler.LevelSuccessFlag=true;
				}

		yield return new WaitForSeconds(1);

	
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.collider.transform.tag == "PlayerKick" || hit.collider.transform.tag == "Player")
		{
			if(this.transform.tag == "Dead")
			{
				return;
			}
			
		}
	}
	
}
