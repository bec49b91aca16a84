/*
 * Holds static settings and run state shared by every scene: status and mode codes, shot and goal
 * limits, counters for ads and rating prompts, and per-level tables. Because they are static,
 * these values survive Application.LoadLevel, so each scene reads what the previous one left.
 */
using UnityEngine;


public class Constant : MonoBehaviour {

	/*--------LINKS--------*/
	public const string URL_RATE = "https://play.google.com/store/apps/details?id=com.example.slicer";
	public const string URL_MORE = "https://play.google.com/store/apps/dev?id=0000000000000000000";


	/*--------GAME STATUS--------*/
	public const int STATUS_STOP = 1, STATUS_START = 2, STATUS_PAUSE = 3, STATUS_WON = 4, STATUS_LOSS = 5;
	/// <summary>
	/// RATE_COUNT counts results left before the rate popup, and AD_COUNT counts level advances
	/// left before an interstitial; GamePlayUI resets them to 10 and 3.
	/// </summary>
	public static int BOX_COUNT = 0, RATE_COUNT = 10, AD_COUNT = 3;
	public static float TOTAL_AREA;
	public static int GAME_STATUS = STATUS_START;


	/*--------HELPER--------*/
	public static Vector3 startPositionHelp = new Vector3(5f, 6f, 0f);
	public static Vector3 targetPositionHelp = new Vector3(-4f, -5f, 0f);


	/*--------SETTINGS--------*/
	public const int MODE_GAME = 0, MODE_HELP = 1;
	public static int MODE = MODE_GAME, CURRENT_LEVEL = 0;
	public static int SHOT_MAX = 0;
	public static int SHOT_USE = 0;
	public static int GOAL_MAX = 0;
	public static float GOAL_ACHIEVED = 0f;
	public static bool FLAG_PAUSE, FLAG_SETTING, FLAG_EXIT, FLAG_FIRST, FLAG_UI;
	/// <summary>
	/// LEVEL_SHOT and LEVEL_GOAL each hold 60 entries indexed by CURRENT_LEVEL, and help mode reads
	/// index 0. Goals are percentages of the level's green area.
	/// </summary>
	public static readonly int[] LEVEL_SHOT = new int[] {
		3, 3, 4, 3, 3,
		3, 3, 3, 3, 4,
		3, 3, 3, 3, 3,
		3, 4, 3, 3, 3,
		3, 3, 3, 3, 3, 
		3, 3, 4, 3, 3, 
		4, 3, 3, 3, 3, 
		3, 4, 3, 3, 4,
		4, 3, 3, 3, 3, 
		3, 3, 3, 4, 3,
		3, 3, 3, 4, 3, 
		3, 3, 3, 3, 4
	};
	public static readonly int[] LEVEL_GOAL = new int[] {
		100, 100, 100, 100, 100,
		100, 92, 100, 100, 100, 
		100, 100, 100, 100, 100,
		100, 100, 100, 100, 100,
		100, 100, 100, 100, 100,
		100, 92, 100, 100, 100,
		100, 100, 100, 100, 100,
		100, 100, 100, 95, 70,
		100, 100, 100, 100, 100, 
		100, 100, 100, 100, 100,
		100, 95, 100, 100, 100, 
		100, 100, 100, 100, 100
	};


	/*--------CONSTUCTOR--------*/
	public Constant() {

	}
}
