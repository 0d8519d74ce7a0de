// Tests of the Mission scene's play, through the host's scene and typed commands.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
	static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal ("ok", Host.Do (command));
	}

	static bool Shown (string name)
	{
		return Host.Get (name).activeInHierarchy;
	}

	static string Text (string name)
	{
		return Host.Get (name).GetComponent<Text> ().text;
	}

	static string Animation (string name)
	{
		return Host.Get (name).GetComponent<Animator> ().state;
	}

	static Vector3 Position (string name)
	{
		return Host.Get (name).transform.position;
	}

	/// <summary>On LevelNo 2, rescues the hostage, which shows the parking spot, and parks on it.</summary>
	static void Park ()
	{
		Host.Start (2);
		Do ("stay Hostage \"Main Player\"", "press Rescue", "enter \"parking spot\" \"Main Player\"", "wait 0.9");
		Assert.False (Shown ("SuccessPanal"));
		Do ("wait 0.2");
		Assert.True (Shown ("SuccessPanal"));
	}

	[Fact]
	public void StartsTheLevelAtItsStart ()
	{
		Host.Start (3);
		Assert.Equal (Host.Get ("Start 4").transform.position, Position ("Main Player"));
		Assert.Equal (Host.Get ("Start 4").transform.rotation, Host.Get ("Main Player").transform.rotation);
		Assert.Equal (new [] { 3 }, Enumerable.Range (0, 10).Where (i => Host.Get ("AllLevels").transform.GetChild (i).gameObject.activeInHierarchy));
		Assert.Equal ("Level 04", Text ("LevelLabel"));
		Assert.Equal ("[ 0/3 ]", Text ("EnemyCount"));
	}

	[Fact]
	public void CountsDownAndTimesUp ()
	{
		Host.Start (6);
		Assert.Equal ("02:04", Text ("Timer"));
		Do ("wait 60");
		Assert.Equal ("01:04", Text ("Timer"));
		Do ("wait 64.9");
		Assert.False (Shown ("TimesUpPanal"));
		Do ("wait 0.2");
		Assert.True (Shown ("TimesUpPanal"));
		Assert.False (Shown ("RobotControls"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void PausesAndResumesByButtonAndEscape ()
	{
		Host.Start (6);
		Do ("press Pause");
		string time = Text ("Timer");
		Do ("wait 2");
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (time, Text ("Timer"));
		Do ("press Resume");
		Assert.False (Shown ("PausePanel"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Host.Get ("Main Camera").GetComponent<RadarSystem> ().enabled);
		Do ("key Escape");
		Assert.True (Shown ("PausePanel"));
		Do ("key Escape");
		Assert.False (Shown ("PausePanel"));
		Park ();
		Do ("key Escape");
		Assert.False (Shown ("PausePanel"));
	}

	[Fact]
	public void SettingsPanelRestoresTheControlsThatWereShowing ()
	{
		Host.Start (6);
		Do ("press ControlsPanels", "wait 5.8");
		Assert.False (Shown ("SettingPanel"));
		Do ("wait 0.2");
		Assert.True (Shown ("SettingPanel"));
		Assert.Equal (0f, Time.timeScale);
		Do ("press Tilt");
		Assert.False (Shown ("SettingPanel"));
		Assert.True (Shown ("RobotControls") && GlobalGameHandler.TiltControl && !Shown ("LeftArrow"));
		Assert.Equal (1f, Time.timeScale);
		Host.Start (2);
		Do ("stay Car \"Main Player\"", "press Car_select", "press ControlsPanels", "wait 6", "press Arrows");
		Assert.True (Shown ("CarControls") && !Shown ("RobotControls") && !GlobalGameHandler.TiltControl && Shown ("RightArrow"));
	}

	[Fact]
	public void ParkingSucceedsUnlocksTheNextLevelAndItsButtonsLoadScenes ()
	{
		PlayerPrefs.SetInt ("LevelOpen", 0);
		Park ();
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelOpen"));
		Do ("press Next");
		Assert.Equal (("Mission", 3), (Engine.sceneName, GlobalGameHandler.LevelNo));
		PlayerPrefs.SetInt ("LevelOpen", 9);
		Park ();
		Assert.Equal (9, PlayerPrefs.GetInt ("LevelOpen"));
		GameObject before = Host.Get ("Main Camera");
		Do ("press Restart");
		Assert.Equal (("Mission", 2), (Engine.sceneName, GlobalGameHandler.LevelNo));
		Assert.NotSame (before, Host.Get ("Main Camera"));
		Park ();
		Do ("press \"Main menu\"");
		Assert.Equal ("Main", Engine.sceneName);
		Host.Start (9);
		Assert.Equal ("Level 10", Text ("LevelLabel"));
		GlobalGameHandler.LevelSuccessFlag = true;
		Do ("wait 0.1", "press Next");
		Assert.Equal (("Main", 9), (Engine.sceneName, GlobalGameHandler.LevelNo));
	}

	[Fact]
	public void JoystickAnimatesAndCrouchShrinksThePlayer ()
	{
		Host.Start (6);
		CharacterController body = Host.Get ("Main Player").GetComponent<CharacterController> ();
		Do ("joystick PlayerControl 0.9 0.3");
		Assert.Equal ("Walk", Animation ("Main Player"));
		Do ("joystick PlayerControl 0 -0.5");
		Assert.Equal ("Run", Animation ("Main Player"));
		Do ("release PlayerControl");
		Assert.Equal ("Idle", Animation ("Main Player"));
		Do ("press Crouch", "joystick PlayerControl 0 0.3");
		Assert.Equal ((new Vector3 (0, 0.6f, 0), 1f), (body.center, body.height));
		Assert.Equal ("Crouch_Walk_Forward_DH", Animation ("Main Player"));
		Do ("press Crouch");
		Assert.Equal ((new Vector3 (0, 1, 0), 1.89f), (body.center, body.height));
		Assert.Equal ("Idle", Animation ("Main Player"));
	}

	[Fact]
	public void FourKicksDestroyAnEnemyCar ()
	{
		Host.Start (0);
		GameObject car = Host.Get ("Enemy Car");
		Do ("hit \"Main Player\" \"Enemy Car\"", "hit \"Main Player\" \"Enemy Car\"", "hit \"Main Player\" \"Enemy Car\"");
		Assert.Equal (("Enemy", 25f), (car.tag, car.GetComponent<EnemyHealthController> ().healthValue));
		Do ("hit \"Main Player\" \"Enemy Car\"");
		Assert.Equal ("Dead", car.tag);
		Assert.Null (car.GetComponent<hoMove> ());
		Assert.Null (car.GetComponent<TyerRotation> ());
		Assert.False (car.transform.GetChild (1).GetComponent<RotateTurret1> ().enabled);
		Assert.Equal ("[ 1/1 ]", Text ("EnemyCount"));
		Do ("wait 6.8");
		Assert.Null (GameObject.Find ("Enemy Car"));
		Assert.False (Shown ("SuccessPanal"));
		Do ("wait 0.3");
		Assert.True (Shown ("SuccessPanal"));
	}

	[Fact]
	public void EnemyKicksHurtUntilTheLevelFails ()
	{
		Host.Start (0);
		Do ("hit \"Enemy Kicker\" \"Main Player\"");
		Assert.Equal (98f, GlobalGameHandler.damage_player);
		for (int i = 0; i < 49; i++)
			Do ("hit \"Enemy Kicker\" \"Main Player\"");
		Do ("joystick PlayerControl 0 0.3", "wait 1.8");
		Assert.Null (Animation ("Main Player"));
		Assert.False (Shown ("GameOverPanal"));
		Do ("wait 0.3");
		Assert.True (Shown ("GameOverPanal"));
	}

	[Fact]
	public void AHelicopterDiesAtZeroHealth ()
	{
		Host.Start (4);
		Do ("set Helicopter EnemyHealthController.healthValue 0", "wait 4.8");
		Assert.Equal (("Dead", "[ 1/2 ]"), (Host.Get ("Helicopter").tag, Text ("EnemyCount")));
		Assert.False (Shown ("Helicopter Fire 3"));
		Do ("wait 0.3");
		Assert.True (Shown ("Helicopter Fire 3"));
		Do ("wait 2", "set Robot EnemyHealthController.healthValue 0", "wait 6.8");
		Assert.False (Shown ("SuccessPanal"));
		Do ("wait 0.3");
		Assert.True (Shown ("SuccessPanal"));
	}

	[Fact]
	public void TheBombBlastsAtItsCountdownAndFailsThoseNearIt ()
	{
		Host.Start (1);
		Do ("set \"Main Player\" BombExplosion.countdownTime 3", "stay \"Bomb Site\" \"Main Player\"", "press Bomb");
		Assert.Equal ("02", Text ("Countdown"));
		Assert.True (Shown ("Planted"));
		Do ("wait 1");
		Assert.Equal ("01", Text ("Countdown"));
		Do ("wait 1.8");
		Assert.True (Shown ("Countdown"));
		Do ("wait 0.2");
		Assert.False (Shown ("Countdown"));
		Do ("wait 2");
		Assert.True (Shown ("GameOverPanal"));
		// Restarting from pause mid-countdown starts the level with no bomb ticking.
		Host.Start (1);
		Do ("stay \"Bomb Site\" \"Main Player\"", "press Bomb", "press Pause", "press Restart", "wait 1");
		Assert.Null (Text ("Countdown"));
	}

	[Fact]
	public void AwayFromTheBombTheLevelSucceedsAndTheHelicopterComes ()
	{
		Host.Start (1);
		Do ("stay \"Bomb Site\" \"Main Player\"", "press Bomb", "move \"Main Player\" 130 0 0", "wait 4.8");
		Assert.False (Shown ("Planted") || Shown ("helicopter purchased 1"));
		Do ("wait 0.3");
		Assert.True (Shown ("helicopter purchased 1") && Shown ("helicopter purchased 2") && Shown ("helicopter purchased 3"));
		Do ("wait 4");
		Assert.True (Shown ("SuccessPanal"));
	}

	[Fact]
	public void EntersDrivesAndLeavesACar ()
	{
		Host.Start (2);
		RCCCarControllerV2 car = Host.Get ("Car").GetComponent<RCCCarControllerV2> ();
		Do ("stay Car \"Main Player\"", "exit Car \"Main Player\"");
		Assert.False (Shown ("Car_select"));
		Do ("stay Car \"Main Player\"", "press Car_select");
		Assert.True (Shown ("CarControls") && !Shown ("Main Player") && !Shown ("RobotControls") && Shown ("parking spot"));
		Assert.Null (GameObject.Find ("Gate111"));
		Assert.True (car.canControl && car.engineRunning);
		Assert.Same (Host.Get ("Car").transform, Host.Get ("Main Camera").GetComponent<RCCCarCamera> ().playerCar);
		Do ("press Accelerometer", "press Steering");
		Assert.True (car.useAccelerometer && car.useSteeringWheel);
		Do ("move Car 240 0 5", "press ExitCar");
		Assert.Equal (new Vector3 (245, 0, 5), Position ("Main Player"));
		Assert.False (car.canControl || car.engineRunning);
		Assert.True (Shown ("RobotControls") && !Shown ("CarControls"));
		// With no player assigned, the on-foot controls are not reapplied and nothing throws.
		Host.Get ("Main Camera").GetComponent<RCCCarChange> ().player = null;
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter ();
		System.Console.SetOut (log);
		Do ("wait 0.2");
		System.Console.SetOut (console);
		Assert.DoesNotContain ("Exception", log.ToString ());
	}

	[Fact]
	public void TheRescuedHostageFollowsThePlayer ()
	{
		Host.Start (2);
		Assert.False (Shown ("Rescue"));
		Do ("stay Hostage \"Main Player\"");
		Assert.True (Shown ("Rescue"));
		Do ("press Rescue", "stay Hostage \"Main Player\"");
		Assert.False (Shown ("Rescue"));
		Assert.True (Shown ("parking spot"));
		Do ("move \"Main Player\" 180 0 10", "wait 1");
		Assert.Equal (Position ("Main Player"), Host.Get ("Hostage").GetComponent<NavMeshAgent> ().destination);
		Assert.True (Position ("Hostage").x < 207);
	}

	[Fact]
	public void PoliceChaseThePlayerOrTheCar ()
	{
		Host.Start (2);
		NavMeshAgent police = Host.Get ("Police").GetComponent<NavMeshAgent> ();
		float x = Position ("Police").x;
		Do ("wait 1");
		Assert.Equal ((Position ("Main Player"), 5f), (police.destination, police.speed));
		Assert.Equal (x - 5, Position ("Police").x, 3);
		Assert.False (police.GetComponent<MapMarker> ().enabled);
		Do ("wait 3.1");
		Assert.True (police.GetComponent<MapMarker> ().enabled);
		Do ("stay Car \"Main Player\"", "press Car_select", "move Car 240 0 5");
		Assert.Equal (new Vector3 (240, 0, 5), police.destination);
	}

	[Fact]
	public void ACaptorCatchesThePlayerOnce ()
	{
		Host.Start (5);
		Do ("wait 2");
		Assert.True (Position ("Captor").x < 514);
		Assert.Null (Animation ("Captor"));
		Do ("wait 2.5");
		Assert.Equal (("Take 002", "Captured"), (Animation ("Captor"), Animation ("Main Player")));
		Do ("release PlayerControl", "wait 1");
		Assert.Equal ("Idle", Animation ("Main Player"));
		Assert.Equal (100f, Host.Get ("Captor").transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void LookAtFacesThePlayer ()
	{
		Host.Start (0);
		Assert.Equal (90f, Host.Get ("Watcher").transform.rotation.eulerAngles.y, 3);
		Do ("move \"Main Player\" -10 0 -10");
		Assert.Equal (180f, Host.Get ("Watcher").transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void RunningIntoAStreetLightHandsItToPhysics ()
	{
		Host.Start (0);
		Do ("hit \"Main Player\" \"Street Light\"");
		Assert.False (Host.Get ("Street Light").GetComponent<Rigidbody> ().isKinematic);
	}
}
