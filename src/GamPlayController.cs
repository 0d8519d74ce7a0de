/*
 * Sets up the chosen level and runs its HUD, countdown and end-of-level panels. Awake uses
 * GlobalGameHandler.LevelNo to index PlayerStartPosition, timeLimit, TotalEnemyCount and the
 * children of "AllLevels", so each needs an entry for every playable level. Start resets shared
 * state. Update shows one end panel when another script raises a success, times-up or game-over
 * flag, then freezes time. The button handlers switch panels and remember whether car or robot
 * controls were active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityStandardAssets.Utility;

public class GamPlayController : MonoBehaviour {


	public GameObject GamePlay;
	public GameObject CarControl,Robot;
	public GameObject SuccessPanal;
	public GameObject GameOverPanal;
	public GameObject TimesUpPanal;
	public GameObject PausePanel;

	public GameObject SettingPanel;
	public GameObject LeftArrow,RightArrow;
	public GameObject pauseButton;
	public GameObject Levels;
	public Text SuccessText;
	public Text GameOverText;
	public Text TimesUptext;
	public Text PauseText;
	public Text timeUILabel;
	public Text LevelLabel;
	public Text EnemyCount;
	/// <summary>
	/// Set once an end panel is shown, so the panel appears only once and the countdown stops.
	/// OnResumeButtonPress clears it.
	/// </summary>
	bool ShowFlag;

	public GameObject[] PlayerStartPosition;
	public int[] timeLimit;
	public int[] TotalEnemyCount;
	GameObject Player;
	/// <summary>
	/// Records which control set was active so the settings and resume handlers can restore the
	/// same one.
	/// </summary>
	bool isCar;
	public static bool Adsflag;

	void Awake()
	{
		Player = GameObject.Find ("Main Player");
		Levels = GameObject.Find ("AllLevels");

		// For example, LevelNo 3 uses PlayerStartPosition[3], timeLimit[3] and the fourth child of
		// AllLevels.
		Player.transform.position = PlayerStartPosition[GlobalGameHandler.LevelNo].transform.position;
		GlobalGameHandler.LevelTime = timeLimit[GlobalGameHandler.LevelNo];
		Player.transform.rotation = PlayerStartPosition[GlobalGameHandler.LevelNo].transform.rotation;
		Levels.transform.GetChild (GlobalGameHandler.LevelNo).gameObject.SetActive (true);

		GlobalGameHandler.TotalEnemy = TotalEnemyCount [GlobalGameHandler.LevelNo];
		// Enemies count LevelTargetCount down from the total, and Update shows the difference as
		// the kill count.
		GlobalGameHandler.LevelTargetCount = GlobalGameHandler.TotalEnemy;
		LevelLabel.text = string.Empty;
		if(GlobalGameHandler.LevelNo <= 9)
		{
			GlobalGameHandler.damage_player = 100f;
		}
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd (MoPubAds._interstitialOnExit);
		MoPubAds.hideBanner ();

	}
	void Start()
	{    

		SuccessPanal.SetActive(false);
		GameOverPanal.SetActive(false);
		TimesUpPanal.SetActive(false);
		PausePanel.SetActive (false);
		GamePlay.SetActive (true);
		SettingPanel.SetActive (false);

		// Starter must run on every load because the static flags and a zero Time.timeScale from
		// the previous end panel survive scene loads.
		Starter ();

		if(GlobalGameHandler.LevelNo <= 8)
		{
			// Pads single-digit numbers: LevelNo 0 shows "Level 01", and LevelNo 9 shows "Level
			// 10".
			LevelLabel.text = "Level 0" + (GlobalGameHandler.LevelNo + 1);
		}else
		{
			LevelLabel.text = "Level " + (GlobalGameHandler.LevelNo + 1);
		}
		if(GlobalGameHandler.LevelNo <= 9)
		{
			GlobalGameHandler.damage_player = 100f;
		}
		// These statics also persist across scene loads, so they are cleared for the new level.
		FollowMe.Rescued = false;
		BombExplosion.bombExploded = false;
		BombExplosion.isExploded = false;
		GlobalGameHandler.isDetected = false;

	}
	public void ControlsPanels()
	{
		StartCoroutine (waitForControls ());
	}
	IEnumerator waitForControls()
	{
		yield return new WaitForSeconds (6);
		SettingPanelControl ();
	}
	// Update is called once per frame
	void Update ()
	{
		// For example, TotalEnemy 5 with LevelTargetCount 3 shows "[ 2/5 ]".
		EnemyCount.text = "[ "+(GlobalGameHandler.TotalEnemy - GlobalGameHandler.LevelTargetCount).ToString() + "/" + GlobalGameHandler.TotalEnemy.ToString() + " ]";

		if (GlobalGameHandler.gameState == GlobalGameHandler.GameState.GameStart) 
		{
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				// Escape toggles pause only while no end panel is showing.
				if (!ShowFlag && !GlobalGameHandler.LevelPauseFlag) 
				{
					OnPauseButtonPress ();
				} 
				else if (!ShowFlag) 
				{
					OnResumeButtonPress ();
				}
			}
			if (!ShowFlag) 
			{
				// The countdown uses Time.deltaTime, which is zero while timeScale is 0, so paused
				// time is not counted. Reaching zero raises the times-up flag, which the branch
				// below handles on this same frame.
				if (GlobalGameHandler.LevelTime <= 0) 
				{
					GlobalGameHandler.LevelTimesUpFlag = true;
				} 
				else 
				{
					GlobalGameHandler.LevelTime -= Time.deltaTime;

					GetTimeString (GlobalGameHandler.LevelTime);
				}
			}

			// Success is checked first, so it wins if several flags are raised in the same frame.
			// No end panel opens while paused.
			if (GlobalGameHandler.LevelSuccessFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag) 
			{
				ShowFlag = true;

				try
				{
					GetComponent<RadarSystem> ().enabled=false;
				}
				catch{

				}



				SuccessPanal.SetActive(true);
				CarControl.SetActive(false);
				Robot.SetActive (false);
				GamePlay.SetActive(false);

				if(GlobalGameHandler.LevelNo >= 10)
				{
					GlobalGameHandler.LevelNo = 9;
				}

				ShowAds();
				// Unlocks the next level without ever lowering progress. Finishing LevelNo 2
				// stores 4 unless the stored value is already above 3.
				if(	PlayerPrefs.GetInt("LevelOpen") <= GlobalGameHandler.LevelNo+1)
				{
				PlayerPrefs.SetInt("LevelOpen",GlobalGameHandler.LevelNo+2); 
				}
				// Gameplay stays frozen until a scene reload runs Starter.
				Time.timeScale = 0f;
			}

			else if (GlobalGameHandler.LevelTimesUpFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag) 
			{
				ShowFlag = true;
				TimesUpPanal.SetActive(true);
				try
				{
					GetComponent<RadarSystem> ().enabled=false;
				}
				catch{

				}
				GamePlay.SetActive(false);
				Robot.SetActive (false);
				ShowAds();
				Time.timeScale = 0f;
			}

			else if (GlobalGameHandler.LevelOverFlag && !ShowFlag && !GlobalGameHandler.LevelPauseFlag) 
			{
				ShowFlag = true;
				GameOverPanal.SetActive(true);
				try
				{
					GetComponent<RadarSystem> ().enabled=false;
				}
				catch{

				}
				GamePlay.SetActive (false);
				CarControl.SetActive (false);
				Robot.SetActive(false);

				ShowAds();
				Time.timeScale = 0f;
			}
		}
	}




	public void OnNextButtonPress()
	{
		BombExplosion.bombExploded = false;
		// Past the tenth level, LevelNo is held at 9 and the main menu loads. Otherwise "Mission"
		// reloads with the next index.
		GlobalGameHandler.LevelNo++;
		if(GlobalGameHandler.LevelNo >=10)
		{
			GlobalGameHandler.LevelNo = 9;

			UnityEngine.SceneManagement.SceneManager.LoadScene("Main");

		}else
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("Mission");
		}

	}
	public void SettingPanelControl()
	{
		GamePlay.SetActive (false);
		SettingPanel.SetActive (true);
		// Remembers the active controls before both sets are hidden, so SettingPanelTilt or
		// SettingPanelArrows can restore the right one.
		if (CarControl.active) {
			isCar = true;
		} else
			isCar = false;
		Robot.SetActive (false);
		CarControl.SetActive (false);
		Time.timeScale = 0f;
	}
	public void SettingPanelTilt()
	{
		SettingPanel.SetActive (false);
		GamePlay.SetActive (true);
		if (isCar) {
			CarControl.SetActive (true);
		} else
			Robot.SetActive (true);
		LeftArrow.SetActive (false);
		RightArrow.SetActive (false);
	    // Stores the chosen steering mode globally. Tilt mode hides the arrow buttons, and arrow
	    // mode shows them.
	    GlobalGameHandler.TiltControl = true;

		Time.timeScale = 1f;


	}
	public void SettingPanelArrows()
	{
	
		SettingPanel.SetActive (false);
		GamePlay.SetActive (true);
		if (isCar) {
			CarControl.SetActive (true);
		} else
			Robot.SetActive (true);
		LeftArrow.SetActive (true);
		RightArrow.SetActive (true);
		GlobalGameHandler.TiltControl = false;

		Time.timeScale = 1f;
	}

	public void OnRestartButtonPress()
	{
		BombExplosion.bombExploded = false;
		Debug.Log ("restart");
		UnityEngine.SceneManagement.SceneManager.LoadScene("Mission");
	}

	public void OnMainMenuButtonPress()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
	}

	public void OnPauseButtonPress()
	{
		pauseButton.SetActive (false);
		// While this flag is set, Update opens no end panel and Escape resumes instead of pausing.
		GlobalGameHandler.LevelPauseFlag = true;
		PausePanel.SetActive(true);
		GamePlay.SetActive(false);
		if (CarControl.active) {
			isCar = true;
		} else
			isCar = false;
		try
		{
			GetComponent<RadarSystem> ().enabled=false;
		}
		catch{}
		MoPubAds.showBanner ();
		MoPubAds.showAd (MoPubAds._interstitialOnExit);

		Robot.SetActive (false);
		Time.timeScale = 0f;
	}

	public void OnResumeButtonPress()
	{
        GlobalGameHandler.LevelPauseFlag = false;
		Time.timeScale = 1f;
		PausePanel.SetActive(false);
		GamePlay.SetActive(true);
		// Also clears the end-panel guard, letting a pending end flag open its panel on the next
		// frame.
		ShowFlag = false;
		pauseButton.SetActive (true);
		if (isCar) {
			CarControl.SetActive (true);
		} else
			Robot.SetActive (true);

		try
		{
			GetComponent<RadarSystem> ().enabled=true;
		}
		catch{}
		MoPubAds.hideBanner ();

	}
	/// <summary>
	/// Shared by all three end panels. It needs an RCCCarChange component on this object, because
	/// unlike the radar call it is not wrapped in a try.
	/// </summary>
	void ShowAds()
	{
		try
		{
			GetComponent<RadarSystem> ().enabled=false;
		}
		catch{}
		GetComponent<RCCCarChange> ().DisableAllControls ();
		pauseButton.SetActive (false);
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);

	}
	void Starter()
	{
		Time.timeScale = 1f;
		GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameStart;

        GlobalGameHandler.LevelOverFlag =
            GlobalGameHandler.LevelPauseFlag =
                GlobalGameHandler.LevelSuccessFlag =GlobalGameHandler.LevelTimesUpFlag = false;
	}

	/// <summary>
	/// The cast applies before the division. For example, 125.7 s gives 2 minutes and 5 seconds,
	/// shown as "02:05".
	/// </summary>
	string GetTimeString(float sec)
	{
		int minutes = (int) sec / 60;
		int seconds = (int) sec - 60 * minutes;

		string minutesText, secondsText;
		secondsText = seconds.ToString ();
		if (seconds < 10)
		{
			secondsText = "0" + seconds.ToString ();
		}

		minutesText = minutes.ToString ();
		if (minutes < 10)
		{
			minutesText = "0" + minutes.ToString ();
		}
		string timeString = minutesText + ":" + secondsText;

		timeUILabel.text = timeString;

		return timeString;
	}

	IEnumerator waitDestroyBanner()
	{
		yield return new WaitForSeconds (1f);
		GUIController.forwardButtonFlag = true;
	}
}
