/*
 * Checks game rules by calling the static methods of GameManager, TextLibrary, CustomTools and
 * Achievement directly, with no scene loaded. The tests inspect the static fields and PlayerPrefs
 * those methods read and write. Restart between steps shows what carries over to a new start
 * through PlayerPrefs.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game's rules that need no scene.</summary>
public class RulesTests : Fresh
{
	[Fact]
	public void SetLanguageMapsTheFiveLanguagesAndFallsBackToEnglish()
	{
		// Five languages map to their two-letter codes, and Japanese, standing for any other
		// language, gives en.
		foreach (var (language, code) in new[] { (SystemLanguage.Spanish, "es"), (SystemLanguage.German, "de"), (SystemLanguage.French, "fr"),
			(SystemLanguage.Italian, "it"), (SystemLanguage.Portuguese, "pt"), (SystemLanguage.Japanese, "en") })
		{
			Host.language = language;
			GameManager.SetLanguage();
			Assert.Equal(code, GameManager.LANGUAGE);
		}

		// On the iPhone platform, a stored LANGUAGE preference sets the code when it is a known
		// one. An unknown value such as xx gives en.
		Host.platform = RuntimePlatform.IPhonePlayer;
		GameManager.SetLanguage();
		Assert.Equal("en", GameManager.LANGUAGE);
		PlayerPrefs.SetString("LANGUAGE", "fr");
		GameManager.SetLanguage();
		Assert.Equal("fr", GameManager.LANGUAGE);
		PlayerPrefs.SetString("LANGUAGE", "xx");
		GameManager.SetLanguage();
		Assert.Equal("en", GameManager.LANGUAGE);
	}

	[Fact]
	public void TextLibraryTakesTheChosenLanguagesStrings()
	{
		GameManager.LANGUAGE = "es";
		TextLibrary.Initialize();
		Assert.Equal("Si", TextLibrary.GetString(TextLibrary.TEXT_YES));
		Assert.Equal("Toca la pantalla", TextLibrary.GetString(TextLibrary.TEXT_TOUCH_SCREEN));
		Assert.Equal("SPIDER_KILLER!", TextLibrary.GetString(TextLibrary.TEXT_SPIDER_KILLER));

		// Clearing isInitialized lets the second Initialize load the English table instead of
		// keeping the Spanish one.
		TextLibrary.isInitialized = false;
		GameManager.LANGUAGE = "en";
		TextLibrary.Initialize();
		Assert.Equal("Want you will to exit?", TextLibrary.GetString(TextLibrary.TEXT_WANT_TO_EXIT));
	}

	[Fact]
	public void ScoreDigitPadsToEightDigits()
	{
		Assert.Equal("00000000", CustomTools.GetScoreDigit(0));
		Assert.Equal("00000042", CustomTools.GetScoreDigit(42));
		Assert.Equal("01234567", CustomTools.GetScoreDigit(1234567));
		// Shorter values get leading zeros up to eight digits; the nine-digit 123456789 is kept
		// whole, not cut.
		Assert.Equal("123456789", CustomTools.GetScoreDigit(123456789));
	}

	[Fact]
	public void ScoreStringCarriesBothIdsAndTheScoreTimesSeven()
	{
		GameManager.currentScore = 120;
		string url = GameManager.GenerateScoreString();
		Assert.StartsWith(GameManager.URL_RANKING, url);
		// The score part is 120 × 7 = 840 at the very end of the string after the ranking URL; the
		// characters before it vary, so they are matched by a character class.
		Assert.Matches(new Regex("^[1p0456789j]15[1p0456789j]15[1p0456789j]840$"), url.Substring(GameManager.URL_RANKING.Length));
	}

	[Fact]
	public void ProgressIsSavedLoadedAndResetThroughPlayerPrefs()
	{
		GameManager.Initialize();
		// With nothing stored yet, Initialize leaves allowContinue false.
		Assert.False(GameManager.allowContinue);
		GameManager.currentLevel = 3;
		GameManager.currentScore = 500;
		GameManager.currentCoins = 7;
		GameManager.SaveProgress();

		// After Restart the values come back only through what SaveProgress wrote to PlayerPrefs.
		Restart();
		GameManager.NewGame();
		GameManager.Initialize();
		Assert.True(GameManager.allowContinue);
		GameManager.LoadGame();
		Assert.Equal(3, GameManager.currentLevel);
		Assert.Equal(500, GameManager.currentScore);
		Assert.Equal(7, GameManager.currentCoins);

		// ResetGame deletes the stored keys, so the next Initialize finds no saved game and
		// storedLevel falls back to 1.
		GameManager.ResetGame();
		Assert.False(PlayerPrefs.HasKey("storedLevel"));
		Restart();
		GameManager.Initialize();
		Assert.False(GameManager.allowContinue);
		Assert.Equal(1, GameManager.storedLevel);
	}

	[Fact]
	public void AchievementInitializeReadsUnlocksBack()
	{
		// Initialize reloads every flag from PlayerPrefs. A stored 1 turns BAT_KILLER on, and
		// UNL_GREDY, set only in memory, goes back to false.
		PlayerPrefs.SetInt("UNL_BAT_KILLER", 1);
		Achievement.UNL_GREDY = true;
		Achievement.Initialize();
		Assert.True(Achievement.UNL_BAT_KILLER);
		Assert.False(Achievement.UNL_GREDY);
		Assert.False(Achievement.UNL_SPIDER_KILLER);
	}
}
