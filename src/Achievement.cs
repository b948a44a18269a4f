using UnityEngine;

/// <summary>
/// The game service's achievements: ID_ is the id handed to the service, UNL_ says it was already
/// unlocked. Simulator.CheckAchievement keeps each unlock in the PlayerPrefs key named after its
/// flag, and Initialize reads them back so none is sent again after a restart.
/// </summary>
[System.Serializable]
public class Achievement : MonoBehaviour {
	public static string ID_MR_UNTOUCHABLE = "MR_UNTOUCHABLE";
	public static string ID_FIRST_STEPS = "FIRST_STEPS";
	public static string ID_WELL_COLLECTOR = "WELL_COLLECTOR";
	public static string ID_GREAT_COLLECTOR = "GREAT_COLLECTOR";
	public static string ID_DEVASTATION = "DEVASTATION";
	public static string ID_BAT_KILLER = "BAT_KILLER";
	public static string ID_GREDY = "GREDY";
	public static string ID_LONG_ROAD = "LONG_ROAD";
	public static string ID_INFINITY = "INFINITY";
	public static string ID_SPIDER_KILLER = "SPIDER_KILLER";

	public static bool UNL_MR_UNTOUCHABLE;
	public static bool UNL_FIRST_STEPS;
	public static bool UNL_WELL_COLLECTOR;
	public static bool UNL_GREAT_COLLECTOR;
	public static bool UNL_DEVASTATION;
	public static bool UNL_BAT_KILLER;
	public static bool UNL_GREDY;
	public static bool UNL_LONG_ROAD;
	public static bool UNL_INFINITY;
	public static bool UNL_SPIDER_KILLER;

	public static void Initialize() {
		UNL_MR_UNTOUCHABLE	= PlayerPrefs.GetInt("UNL_MR_UNTOUCHABLE") == 1;
		UNL_FIRST_STEPS		= PlayerPrefs.GetInt("UNL_FIRST_STEPS") == 1;
		UNL_WELL_COLLECTOR	= PlayerPrefs.GetInt("UNL_WELL_COLLECTOR") == 1;
		UNL_GREAT_COLLECTOR	= PlayerPrefs.GetInt("UNL_GREAT_COLLECTOR") == 1;
		UNL_DEVASTATION		= PlayerPrefs.GetInt("UNL_DEVASTATION") == 1;
		UNL_BAT_KILLER		= PlayerPrefs.GetInt("UNL_BAT_KILLER") == 1;
		UNL_GREDY			= PlayerPrefs.GetInt("UNL_GREDY") == 1;
		UNL_LONG_ROAD		= PlayerPrefs.GetInt("UNL_LONG_ROAD") == 1;
		UNL_INFINITY		= PlayerPrefs.GetInt("UNL_INFINITY") == 1;
		UNL_SPIDER_KILLER	= PlayerPrefs.GetInt("UNL_SPIDER_KILLER") == 1;
	}
}
