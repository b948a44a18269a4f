/*
 * Holds game-wide state in static fields shared across scenes: settings, the current run (level,
 * score, coins), a checkpoint saved in PlayerPrefs and the ranked score. Initialize must run first
 * and acts only once, thanks to isInitialized; it sets the language, the store pages and the
 * checkpoint. During play, NextLevel advances the run and SaveProgress copies the run into
 * PlayerPrefs and the stored fields. NewGame restarts the run from scratch and LoadGame restarts
 * it from the checkpoint. GenerateScoreString builds a ranking request from the two IDs and the
 * current score.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public static RuntimePlatform PLATFORM;
	public static string URL_DIGITAL_STORE;
	public static string URL_RANKING = "http://www.quavazo.com/facebook/ranking/index.php?d=";
	public static int ID_GAME           = 5;
	public static int ID_RANKING        = 5;
	public static string URL_FULL_GAME = String.Empty;
	public static string LANGUAGE;
	/// <summary>
	/// Direction codes run from 0 to 3; LOAD_MENU is the build scene index that BackToMenu passes
	/// to Application.LoadLevel.
	/// </summary>
	public static int DIRECTION_UP      = 0;
	public static int DIRECTION_DOWN    = 1;
	public static int DIRECTION_LEFT    = 2;
	public static int DIRECTION_RIGHT   = 3;
	public static int LOAD_MENU         = 0;
	public static int LOAD_LEVELS       = 1;
	public static bool IS_DEMO;
	public static int LAST_DEMO_LEVEL = 5;
	/// <summary>
	/// Pool of one-character strings from which GenerateScoreString draws its random filler
	/// characters.
	/// </summary>
	private static string[] ALPHANUMERIC = new string[] {"1","p","0","4","5","6","7","8","6","j","0","4","9"};
	
	//--> Misc variables
	public static int currentLevelUntouchable;
	public static int currentLevel;
	public static int currentScore;
	public static int currentCoins;
	
	public static int storedScore;
	public static int storedLevel;
	public static int storedCoins;
	
	public static int rankedScore;
	public static bool allowContinue;
	
	public static int levelsCompletedAlive;
	public static bool levelCleardAlive;
	
	static bool isInitialized;
	
	public static void Initialize ()
	{
		// The guard lets later calls from any scene leave the current run and the stored values as
		// they are.
		if (!isInitialized) {
			SetLanguage();
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				URL_DIGITAL_STORE = "http://quavazo.com/games/iphone/";
				URL_FULL_GAME = "http://itunes.apple.com/us/app/submarine-crusher-gold/id458644767?l=es&ls=1&mt=8";
			}
			else
			{
				URL_DIGITAL_STORE = "http://quavazo.com/games/android/";
				URL_FULL_GAME = "https://market.android.com/details?id=com.quavazo.firefly";
			}
			

			currentLevel = 1;
			
			//Stored Level
			if(PlayerPrefs.HasKey("storedLevel")) {
				storedLevel = PlayerPrefs.GetInt("storedLevel");
				storedScore = PlayerPrefs.GetInt("storedScore");
				storedCoins = PlayerPrefs.GetInt("storedCoins");
				allowContinue = true;
			} else {
				allowContinue = false;
				storedLevel = 1;
				storedScore = 0;
				storedCoins = 0;
			}

			//Ranked Score
			if(PlayerPrefs.HasKey("rankedScore")) rankedScore = PlayerPrefs.GetInt("rankedScore");
			else rankedScore = 0;
			
			currentLevelUntouchable = 0;
			levelsCompletedAlive = 0;
			levelCleardAlive = true;
			isInitialized = true;
			
			OpenFeintController.Initialize();
			// Initialize Achievements now that OpenFeint is initialized
			Achievement.Initialize();
		}
	}
	
	public static void NextLevel ()
	{
		// A level finished without a death since the last one counts toward MR_UNTOUCHABLE.
		if(levelCleardAlive) levelsCompletedAlive++;
		levelCleardAlive = true;
		// Submits the score reached so far, as both a number and text, before the level counter
		// moves on.
		OpenFeintController.SubmitHighScore(currentScore, String.Empty + currentScore);
		currentLevel++;
	}
	
	public static void BackToMenu ()
	{
		Application.LoadLevel(LOAD_MENU);
	}
	
	
	/// <summary>
	/// Writes the checkpoint and mirrors it in the stored fields, so LoadGame in the same session
	/// sees it without another Initialize.
	/// </summary>
	public static void SaveProgress()
	{
		allowContinue = true;
		PlayerPrefs.SetInt("storedLevel",currentLevel);
		PlayerPrefs.SetInt("storedScore",currentScore);
		PlayerPrefs.SetInt("storedCoins",currentCoins);
		
		storedLevel = currentLevel;
		storedScore = currentScore;
		storedCoins = currentCoins;
	}

	/// <summary>
	/// Overwrites the saved ranked score with the current one, even when the current one is lower.
	/// </summary>
	public static void SetRankedScore()
	{	
		rankedScore = currentScore;
		PlayerPrefs.SetInt("rankedScore",rankedScore);
	}
	
	public static void NewGame()
	{
		currentLevel = 1;
		currentScore = 0;
		currentCoins = 0;
	}
	
	public static void LoadGame()
	{
		currentLevel = storedLevel;
		currentScore = storedScore;
		currentCoins = storedCoins;
	}
	
	/// <summary>
	/// Turns off the continue option now, and deleting storedLevel keeps it off on the next
	/// Initialize; storedCoins is kept.
	/// </summary>
	public static void ResetGame()
	{
		allowContinue = false;
		PlayerPrefs.DeleteKey("storedLevel");
		PlayerPrefs.DeleteKey("storedScore");
	}
	
	/// <summary>
	/// The result is URL_RANKING followed by a random character, the digit count of ID_GAME,
	/// ID_GAME, a random character, the digit count of ID_RANKING, ID_RANKING, a random character
	/// and the score times seven. With both IDs at 5 and a score of 120, the tail is x15y15z840,
	/// where x, y and z are the random picks.
	/// </summary>
	public static string GenerateScoreString()
	{
		string random = ALPHANUMERIC[UnityEngine.Random.Range(0,ALPHANUMERIC.Length-1)];
		string scoreLength = String.Empty + ((ID_GAME < 10) ? 1 : 2);
		string gameID = String.Empty + ID_GAME;
		
		string random2 = ALPHANUMERIC[UnityEngine.Random.Range(0,ALPHANUMERIC.Length-1)];
		string scoreLength2 = String.Empty + ((ID_RANKING < 10) ? 1 : 2);
		string gameID2 = String.Empty + ID_RANKING;
		
		string random3 = ALPHANUMERIC[UnityEngine.Random.Range(0,ALPHANUMERIC.Length-1)];
		string score = String.Empty + currentScore*7;
		
		return URL_RANKING + random + scoreLength + gameID + random2 + scoreLength2 + gameID2 + random3 + score;
	}
	
	/// <summary>
	/// On iPhone the language comes from the saved LANGUAGE preference, and elsewhere from the
	/// system language name. GetString returns an empty string when the key is missing.
	/// </summary>
	public static void SetLanguage()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Application.systemLanguage.ToString() == "Spanish")LANGUAGE = "es";
			else if(Application.systemLanguage.ToString() == "German")LANGUAGE = "de";
			else if(Application.systemLanguage.ToString() == "French")LANGUAGE = "fr";
			else if(Application.systemLanguage.ToString() == "Italian")LANGUAGE = "it";
			else if(Application.systemLanguage.ToString() == "Portuguese")LANGUAGE = "pt";
			else LANGUAGE = "en";
		}
		else LANGUAGE = PlayerPrefs.GetString("LANGUAGE");
		
		// Any value outside the five supported codes, an empty saved preference included, falls
		// back to en.
		if(string.IsNullOrEmpty(LANGUAGE) || (LANGUAGE != "es" && LANGUAGE != "fr" && LANGUAGE != "it" && LANGUAGE != "de" && LANGUAGE != "pt"))
			LANGUAGE = "en";
	}
}
