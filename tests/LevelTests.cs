/*
 * Plays the level scene the way a player would, feeding Host input steps (hold, click, key, tilt,
 * wait and frames) through Do scripts. It then checks Simulator's state, on-screen text, GUI
 * labels from Drawn, logged sounds and saved prefs. StartLevel, Do, Meet and Drawn come from
 * InLevel. The death, pause and finish tests carry on through their windows' Yes and No buttons
 * into the scene that follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level played from start to finish, from scene 1 as the example builds it.</summary>
public class LevelTests : InLevel
{
	static Transform[] Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();

	/// <summary>
	/// Only the first 50 children of Simulator are read, so the scene needs at least that many.
	/// </summary>
	static string[] ActiveSegments() =>
		Enumerable.Range(0, 50).Select(i => GameObject.Find("Simulator").transform.GetChild(i)).Where(t => t.gameObject.active).Select(t => t.name).ToArray();

	[Fact]
	public void LevelStartsWithItsSegmentsHelpAndLevelText()
	{
		Host.language = SystemLanguage.Spanish;
		Host.Load(1);
		Do("frames 1");
		var segment = GameObject.Find("Simulator").transform.GetChild(0);
		Assert.Equal(3, segment.Find("Coins").childCount);
		Assert.All(Children(segment.Find("Coins")), c => Assert.Equal("Coin(Clone)", c.name));
		Assert.Equal(new[] { "Bat(Clone)", "Spider(Clone)", "Plant_Assesin(Clone)", "pupa(Clone)" }, Children(segment.Find("EnemiesGroup")).Select(c => c.name));
		Assert.Null(segment.Find("Enemies"));
		var links = ActiveSegments();
		Assert.Equal(2, links.Length);
		// The number after the seventh character of each active segment's name lies between 8 and
		// 12.
		Assert.All(links, name => Assert.InRange(int.Parse(name.Substring(7)), 8, 12));

		Do("wait 3");
		Assert.Equal(Simulator.STATE_SHOW_HELP, Simulator.state);
		// The click dismisses the help and moves the level on to ready; the later click on the pad
		// starts play.
		Do("click 400 240", "wait 3");
		Assert.Equal(Simulator.STATE_READY, Simulator.state);
		// The Spanish system language picks the Spanish level text.
		Assert.Equal("NIVEL 1\n\nToca la pantalla", GameObject.Find("GuiTextLevel").guiText.text);
		Do("click 400 96");
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	[Fact]
	public void HoldingThePadBouncesTheFireflyUpTheSwappingSegments()
	{
		StartLevel();
		var first = ActiveSegments();
		float camera = Camera.main.transform.position.y;
		Do("hold 400 96 400");
		Assert.Contains("sound: jump", Host.log);
		Assert.True(firefly.position.y > 20);
		Assert.True(Camera.main.transform.position.y > camera + 15);
		Assert.NotEqual(first, ActiveSegments());
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	[Fact]
	public void TiltAndArrowKeysSteerAndQweSwitchThePad()
	{
		StartLevel();
		Do("key W", "hold 400 96 40");
		Assert.Equal(Simulator.PUSHAREA_TYPE_MINI, Simulator.statePlatform);
		Assert.True(GameObject.Find("PushAreaMini"));
		// The mini and double pads take a third of the screen width, and the normal pad takes all
		// of it.
		Assert.Equal(Screen.width / 3, GameObject.Find("PadTextureMini").guiTexture.pixelInset.width);
		Do("key E", "frames 12");
		Assert.True(GameObject.Find("PushAreaDouble"));
		Assert.Equal(Screen.width / 3, GameObject.Find("PadDoubleTextureB").guiTexture.pixelInset.width);
		Do("key Q", "frames 12");
		Assert.False(GameObject.Find("PushAreaDouble"));
		Assert.Equal(Screen.width, GameObject.Find("PadTextureNormal").guiTexture.pixelInset.width);

		float x = firefly.position.x;
		// A tilt of -1 on y for 15 frames moves the firefly right by more than 0.3, and then the
		// tilt is zeroed.
		Do("tilt 0 -1 0", "frames 15", "tilt 0 0 0");
		Assert.True(firefly.position.x > x + 0.3f);
		Do("press left 15");
		Assert.True(firefly.rigidbody.velocity.x < -1);
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	[Fact]
	public void FallingBelowThePlatformEndsTheRunAndRetryRestoresTheLevelsStart()
	{
		GameManager.Initialize();
		GameManager.currentScore = 40;
		StartLevel();
		Simulator.desireScore += 15;
		GameManager.currentCoins = 3;
		Do("wait 4");
		Assert.Equal(Simulator.STATE_DIE, Simulator.state);
		Assert.Contains("Game Over", GameObject.Find("GuiTextGameOver").guiText.text);
		Do("wait 4");
		Assert.Contains("Retry? ", Drawn("label"));
		Do("button Yes", "wait 3");
		Assert.Equal(Simulator.STATE_START_FADE, Simulator.state);
		// The run goes back to level 1 with the score of 40 it began with, dropping the 15 gained
		// and the 3 coins.
		Assert.Equal((1, 40, 0), (GameManager.currentLevel, GameManager.currentScore, GameManager.currentCoins));
	}

	[Fact]
	public void TouchingASpiderKillsAndNoGoesBackToTheMenu()
	{
		StartLevel();
		Meet(GameObject.Find("Spider(Clone)").transform);
		Assert.Contains("sound: deathFirefly", Host.log);
		Assert.Equal(Simulator.STATE_DIE, Simulator.state);
		Do("wait 5", "button No", "wait 3");
		Assert.True(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void EscapePausesAndTheWindowResumesOrLeaves()
	{
		StartLevel();
		Do("key Escape", "frames 1");
		Assert.Equal(Simulator.STATE_PAUSED, Simulator.state);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Back to main menu?", Drawn("label"));
		// With the time scale at 0, 30 frames leave the firefly's height unchanged.
		float y = firefly.position.y;
		Do("frames 30");
		Assert.Equal(y, firefly.position.y);
		Do("button No");
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
		Assert.Equal(1, Time.timeScale);
		// A click at (765, 445) opens the pause window again, and its Yes leaves for the menu.
		Do("click 765 445", "frames 1", "button Yes", "wait 3");
		Assert.True(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void ReachingTheTopSubmitsTheScoreAndSavesForContinue()
	{
		StartLevel();
		Do("hold 400 96 1500");
		Assert.True(Firefly.isOnTop);
		Assert.Contains("music: finishMusic", Host.log);
		Do("wait 10");
		Assert.Contains(OpenFeintController.calls, c => c.StartsWith("SubmitHighScore " + GameManager.currentScore));
		Assert.Contains("Save Game? ", Drawn("label"));
		int coins = GameManager.currentCoins;
		Do("button Yes", "wait 3");
		// Saving after finishing level 1 stores 2, the level to play next.
		Assert.Equal(2, PlayerPrefs.GetInt("storedLevel"));
		Assert.Equal(2, GameManager.currentLevel);

		Host.Reset();
		Restart();
		GameManager.NewGame();
		// After a fresh start, the click at (400, 216) on the menu brings back the saved level and
		// coins.
		Do("click 400 216", "wait 3");
		Assert.Equal((2, coins), (GameManager.currentLevel, GameManager.currentCoins));
	}

	[Fact]
	public void ScoreLabelCountsUpOnePointAFrame()
	{
		StartLevel();
		Simulator.desireScore += 10;
		Do("frames 4");
		Assert.Equal(4, GameManager.currentScore);
		// The score climbs one point a frame toward desireScore, so four frames give 4, shown
		// padded to eight digits.
		Assert.Contains("00000004", Drawn("label"));
	}
}
