// The start: plays Unity's and the player's part. It builds the Mission scene in code, as the
// scene file would, runs frames of 1/16 s and reads typed commands (see README.md). It holds no
// game logic: every result comes from the scripts in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Host
{
	public const float Step = 1f / 16;
	static Dictionary<string, (GameObject target, string method)> clicks = new Dictionary<string, (GameObject, string)> ();

	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? int.Parse (args [0]) : 0);
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Console.WriteLine (Do (line));
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	/// <summary>Launches the game on the Mission scene at the given level, and runs its first frame.</summary>
	public static void Start (int levelNo)
	{
		Time.timeScale = 1f;
		GlobalGameHandler.LevelNo = levelNo;
		Engine.buildScene = Build;
		Engine.Load ("Mission");
		Engine.Frame (Step);
	}

	/// <summary>Any object of the scene, shown or hidden.</summary>
	public static GameObject Get (string name)
	{
		return Engine.scene.FirstOrDefault (o => o.name == name);
	}

	static float F (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	public static string Do (string line)
	{
		string[] a = Regex.Matches (line, "\"([^\"]*)\"|\\S+").Select (m => m.Groups [1].Success ? m.Groups [1].Value : m.Value).ToArray ();
		switch (a.FirstOrDefault ()) {
		case null:
			return "";
		case "wait":
			for (int i = (int)Math.Round (F (a [1]) / Step); i > 0; i--)
				Engine.Frame (Step);
			return "ok";
		case "show":
			return Get (a [1]) == null ? "no object " + a [1] : Show (Get (a [1]));
		case "state":
			return string.Join (" ", typeof (GlobalGameHandler).GetFields ().Select (f => f.Name + "=" + f.GetValue (null)))
				+ " timeScale=" + Time.timeScale + " LevelOpen=" + PlayerPrefs.GetInt ("LevelOpen") + " scene=" + Engine.sceneName;
		case "set":
			Component c = Get (a [1]).GetComponent (a [2].Split ('.') [0]);
			FieldInfo field = c.GetType ().GetField (a [2].Split ('.') [1]);
			field.SetValue (c, Convert.ChangeType (a [3], field.FieldType, CultureInfo.InvariantCulture));
			return "ok";
		case "key":
			Engine.key = Enum.Parse<KeyCode> (a [1]);
			break;
		case "move":
			Get (a [1]).transform.position = new Vector3 (F (a [2]), F (a [3]), F (a [4]));
			break;
		default:
			GameObject o = GameObject.Find (a [1]);
			GameObject other = a.Length > 2 ? GameObject.Find (a [2]) : null;
			if (o == null || (a [0] == "press" && !clicks.ContainsKey (a [1])))
				return "refused: " + a [1] + " is hidden or no such " + (a [0] == "press" ? "button" : "object");
			if (a [0] == "press")
				clicks [a [1]].target.SendMessage (clicks [a [1]].method);
			else if (a [0] == "joystick")
				o.GetComponent<EasyJoystick> ().Touch (new Vector2 (F (a [2]), F (a [3])));
			else if (a [0] == "release")
				o.GetComponent<EasyJoystick> ().Release ();
			else if (other == null)
				return "refused: " + a.ElementAtOrDefault (2) + " is hidden or no such object";
			else if (a [0] == "hit")
				o.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { collider = other.GetComponent<Collider> (), gameObject = other });
			else if (a [0] == "enter" || a [0] == "stay" || a [0] == "exit")
				o.SendMessage ("OnTrigger" + char.ToUpper (a [0] [0]) + a [0].Substring (1), other.GetComponent<Collider> ());
			else
				return "unknown command " + a [0];
			break;
		}
		Engine.Frame (Step);
		return "ok";
	}

	static string Show (GameObject o)
	{
		string s = o.name + ": active=" + o.activeInHierarchy + " position=" + o.transform.position
			+ " rotation=" + o.transform.rotation.eulerAngles + " tag=" + o.tag;
		if (o.GetComponent<Text> () != null)
			s += " text=\"" + o.GetComponent<Text> ().text + "\"";
		if (o.GetComponent<Animator> () != null)
			s += " animation=" + o.GetComponent<Animator> ().state;
		if (o.GetComponent<NavMeshAgent> () != null)
			s += " destination=" + o.GetComponent<NavMeshAgent> ().destination + " speed=" + o.GetComponent<NavMeshAgent> ().speed;
		return s;
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3 (x, 0, z);
		return o;
	}

	static GameObject Hidden (GameObject o)
	{
		o.SetActive (false);
		return o;
	}

	/// <summary>A button whose click the Inspector sends to method on target (the button itself when none).</summary>
	static GameObject Button (string name, GameObject parent, GameObject target, string method)
	{
		GameObject o = Obj (name, parent);
		clicks [name] = (target ?? o, method);
		return o;
	}

	static Text Label (string name, GameObject parent)
	{
		return Obj (name, parent).AddComponent<Text> ();
	}

	/// <summary>An enemy as EnemyHealthController expects it: children 1 the turret, 2 the health bar's canvas, 3 the blast.</summary>
	static EnemyHealthController Enemy (string name, GameObject level, float x)
	{
		GameObject o = Obj (name, level, x);
		o.tag = "Enemy";
		o.AddComponent<Collider> ();
		Obj (name + " Body", o, x);
		Obj (name + " Turret", o, x);
		EnemyHealthController enemy = o.AddComponent<EnemyHealthController> ();
		enemy.health = Obj (name + " Health", Obj (name + " Health Bar", Obj (name + " Health Canvas", o))).AddComponent<Image> ();
		Hidden (Obj (name + " Blast", o));
		enemy.fire = new GameObject [0];
		return enemy;
	}

	/// <summary>Builds the named scene. Main, the main menu, is not part of this code: it stays empty.</summary>
	static void Build (string name)
	{
		clicks.Clear ();
		if (name != "Mission")
			return;
		GameObject cam = Obj ("Main Camera");
		GamPlayController game = cam.AddComponent<GamPlayController> ();
		RCCCarChange carChange = cam.AddComponent<RCCCarChange> ();
		cam.AddComponent<RCCCarCamera> ();
		cam.AddComponent<Camera> ();
		cam.AddComponent<RCCCamManager> ().enabled = false;
		cam.AddComponent<RadarSystem> ();

		GameObject player = Obj ("Main Player");
		player.tag = "Player";
		player.AddComponent<Animator> ();
		CharacterController body = player.AddComponent<CharacterController> ();
		body.center = new Vector3 (0, 1, 0);
		body.height = 1.89f;
		player.AddComponent<JoystickEvent> ();
		player.AddComponent<KickController> ();
		BombExplosion bomb = player.AddComponent<BombExplosion> ();
		GameObject handler = Obj ("ButtonHandler");
		BuutonFunctionHandler buttons = handler.AddComponent<BuutonFunctionHandler> ();
		buttons.player = carChange.player = player;
		buttons.rccCarChange = carChange;
		Obj ("parking spot", null, 50).AddComponent<Parked> ();

		GameObject gamePlay = game.GamePlay = Obj ("GamePlay");
		game.pauseButton = Button ("Pause", gamePlay, cam, "OnPauseButtonPress");
		Button ("ControlsPanels", gamePlay, cam, "ControlsPanels");
		game.timeUILabel = Label ("Timer", gamePlay);
		game.LevelLabel = Label ("LevelLabel", gamePlay);
		game.EnemyCount = Label ("EnemyCount", gamePlay);
		game.LeftArrow = Obj ("LeftArrow", gamePlay);
		game.RightArrow = Obj ("RightArrow", gamePlay);
		carChange.carUseButton = Button ("Car_select", gamePlay, handler, "CarSelectButton");
		Button ("Bomb", gamePlay, player, "Explode");
		GameObject rescue = Hidden (Obj ("Rescue", gamePlay));
		bomb.countdown = Label ("Countdown", gamePlay);
		bomb.planted = Hidden (Obj ("Planted", gamePlay));
		bomb.player = player;
		bomb.bombdist = 2;
		bomb.countdownTime = 5;
		GameObject prefabs = Hidden (Obj ("Prefabs"));
		bomb.bomb = Obj ("Time Bomb", prefabs);
		bomb.explosionParticle = Obj ("Explosion", prefabs);

		game.Robot = carChange.robotControls = Obj ("RobotControls");
		bomb.joystick = Obj ("PlayerControl", game.Robot);
		bomb.joystick.AddComponent<EasyJoystick> ();
		Button ("Crouch", game.Robot, null, "OnClickDown").AddComponent<Crouch> ().player = player;
		game.CarControl = Hidden (Obj ("CarControls"));
		carChange.carControls = new [] { game.CarControl };
		buttons.accelometerButton = Button ("Accelerometer", game.CarControl, handler, "UseAccelometer");
		buttons.steeringButton = Button ("Steering", game.CarControl, handler, "UseSteering");
		carChange.carSittingButton = Hidden (Button ("ExitCar", game.CarControl, handler, "PlayerSelect"));

		game.SuccessPanal = Obj ("SuccessPanal");
		Button ("Next", game.SuccessPanal, cam, "OnNextButtonPress");
		Button ("Restart", game.SuccessPanal, cam, "OnRestartButtonPress");
		Button ("Main menu", game.SuccessPanal, cam, "OnMainMenuButtonPress");
		game.GameOverPanal = Obj ("GameOverPanal");
		game.TimesUpPanal = Obj ("TimesUpPanal");
		game.PausePanel = Obj ("PausePanel");
		Button ("Resume", game.PausePanel, cam, "OnResumeButtonPress");
		Button ("Restart", game.PausePanel, cam, "OnRestartButtonPress");
		game.SettingPanel = Obj ("SettingPanel");
		Button ("Tilt", game.SettingPanel, cam, "SettingPanelTilt");
		Button ("Arrows", game.SettingPanel, cam, "SettingPanelArrows");

		// Ten levels, each 100 units along x from the last, with its start, time and target count.
		GameObject levels = Obj ("AllLevels");
		GameObject[] level = new GameObject [10];
		game.PlayerStartPosition = new GameObject [10];
		game.timeLimit = Enumerable.Repeat (125, 10).ToArray ();
		game.TotalEnemyCount = new [] { 1, 1, 1, 3, 2, 1, 1, 1, 1, 1 };
		for (int i = 0; i < 10; i++) {
			level [i] = Hidden (Obj ("Level " + (i + 1), levels, 100 * i));
			game.PlayerStartPosition [i] = Obj ("Start " + (i + 1), null, 100 * i);
			game.PlayerStartPosition [i].transform.rotation = new Quaternion (new Vector3 (0, 10 * i, 0));
		}

		// LevelNo 0: an enemy car to kick, an enemy kicker, a street light and a watcher.
		EnemyHealthController enemyCar = Enemy ("Enemy Car", level [0], 20);
		enemyCar.IsCar = true;
		enemyCar.gameObject.AddComponent<hoMove> ();
		enemyCar.gameObject.AddComponent<TyerRotation> ().tyres = new [] { enemyCar.transform.GetChild (0) };
		enemyCar.transform.GetChild (1).gameObject.AddComponent<RotateTurret1> ();
		GameObject kicker = Obj ("Enemy Kicker", level [0], 0, 10);
		kicker.tag = "EnemyKick";
		kicker.AddComponent<KickController> ();
		GameObject streetLight = Obj ("Street Light", level [0], 0, -10);
		streetLight.tag = "StreetLight";
		streetLight.AddComponent<Collider> ();
		streetLight.AddComponent<Rigidbody> ().isKinematic = true;
		Obj ("Watcher", level [0], -10).AddComponent<LookAt> ();

		// LevelNo 1: the bomb site, and the helicopter that the blast brings.
		Obj ("Bomb Site", level [1], 110).AddComponent<ButtonTrigger> ();
		GameObject helicopters = Obj ("helicopter purchased", level [1], 150);
		for (int i = 1; i <= 3; i++)
			Hidden (Obj ("helicopter purchased " + i, helicopters, 150));

		// LevelNo 2: a car, its gate, the police and a hostage.
		GameObject car = Obj ("Car", level [2], 220);
		car.tag = "Player";
		car.AddComponent<Collider> ();
		buttons.rccCarControllerV2 = car.AddComponent<RCCCarControllerV2> ();
		car.AddComponent<ButtonTrigger> ().isCar = true;
		Obj ("Gate111", level [2], 230);
		GameObject police = Obj ("Police", level [2], 260);
		police.AddComponent<NavMeshAgent> ();
		police.AddComponent<MapMarker> ().enabled = false;
		police.AddComponent<KillingPlayerByPolice> ().mainPlayer = player.transform;
		GameObject hostage = buttons.Hostage = carChange.Hostage = Obj ("Hostage", level [2], 210, 10);
		hostage.AddComponent<NavMeshAgent> ();
		hostage.AddComponent<RescueMode> ().enabled = false;
		hostage.AddComponent<FollowMe> ().RescueButton = rescue;
		clicks ["Rescue"] = (hostage, "EnableRescue");

		// LevelNo 4: a helicopter and a robot enemy.
		EnemyHealthController helicopter = Enemy ("Helicopter", level [4], 420);
		helicopter.IsHeli = true;
		helicopter.fire = Enumerable.Range (1, 3).Select (i => Obj ("Helicopter Fire " + i, helicopter.gameObject, 420)).ToArray ();
		helicopter.gameObject.AddComponent<RotationObject> ();
		Enemy ("Robot", level [4], 440).isRobot = true;

		// LevelNo 5: a captor 20 units from the start.
		GameObject captor = Obj ("Captor", level [5], 520);
		captor.AddComponent<Animator> ();
		captor.AddComponent<NavMeshAgent> ();
		captor.AddComponent<FollowTarget> ().target = player.transform;
	}
}
