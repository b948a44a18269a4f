/*
 * Static integer IDs that name sound effects and music, so callers pass a named constant instead
 * of a bare number.
 */
using UnityEngine;

[System.Serializable]
public class SoundsLibrary : MonoBehaviour {


    public static int FIREFLY_JUMP = 1;
	public static int DESTROY_CRYSTAL =2;
	public static int COIN =3;
	public static int GET_ITEM =4;
	public static int DEATH_FIREFLY =5;
	public static int DEATH_ENEMY =6;
	public static int STREAM =7;
	public static int BLOB =8;
	public static int ACHIEVEMENT =9;
	/// <summary>
	/// These two reuse 1 and 0, values already taken above.
	/// </summary>
	public static int EFFECT_FLOW_WATER=1;
	public static int CLICK_ON_BUTTON=0;
	public static int MUSIC_GAME_FINISH=0;
}
