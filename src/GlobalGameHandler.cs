/*
 * Static game state shared by the gameplay scripts and kept across scene loads: the level index,
 * countdown, enemy counts and end-of-level flags. GamPlayController resets these in Starter and
 * reads them in Update, and enemy and kick scripts change them.
 */
using UnityEngine;


public static class GlobalGameHandler {

	public enum GameState
	{
		GameOnMainMenu,
		GameOnLevelSelection,
		GameOnExit,
		GameStart
	};

	public static GameState gameState;

	public static int LevelNo;
	public static float LevelTime;
	public static bool LevelSuccessFlag;
	public static bool LevelOverFlag;
	public static bool LevelTimesUpFlag;
	public static bool LevelPauseFlag;
	/// <summary>
	/// LevelTargetCount counts down as enemies die, while TotalEnemy stays at the level's starting
	/// count.
	/// </summary>
	public static int LevelTargetCount,TotalEnemy;
	public static int PizzaNo;
	public static bool TiltControl = false;
	public static bool isDetected =false;
	public static bool PlayerLastBullet = false;
	public static bool enemyLastBullet = false;
	public static bool isRobot= false;
	public static  int [] TotalBulletArray= new int[] {8,15,20,30,8,100,100,100,100,100};
	public static int PlayerBullet = 0;
	public static float damage_player=100f;

}
