/*
 * Drives the menu scene through scripted steps passed to Do: waits, frame counts, clicks at screen
 * points, drags, held keys, dialog buttons and language changes. It then checks the result in
 * Host.log, Host.drawn, scene objects and GameManager's static fields. Each test starts from the
 * scene as Play sets it up. Tests that need a second start call Host.Reset and then Restart, so
 * the log and scene begin again before new PlayerPrefs are written.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the menu does, from scene 0 as the example starts it.</summary>
public class MenuTests : Play
{
	[Fact]
	public void StartPlaysTheClickFadesInTheLoadingTextAndStartsLevelOne()
	{
		// The score is set first so the last assertion shows that starting a level puts it back to
		// 0 instead of keeping 99.
		GameManager.currentScore = 99;
		Do("wait 3.5", "click 400 288", "frames 30");
		Assert.Contains("sound: click", Host.log);
		Assert.True(GameObject.Find("Loading").guiText.material.color.a > 0);
		Do("wait 3");
		// GameObject.Find returns null when nothing matches, and Unity objects convert to false
		// then, so this passes only once the level scene is up.
		Assert.True(GameObject.Find("Simulator"));
		Assert.Equal((1, 0, 0), (GameManager.currentLevel, GameManager.currentScore, GameManager.currentCoins));
	}

	[Fact]
	public void ContinueStartsTheStoredLevelOnlyWithASavedGame()
	{
		// With no stored progress the Continue click loads nothing, even after three seconds.
		Do("click 400 216", "wait 3");
		Assert.False(GameObject.Find("Simulator"));

		Host.Reset();
		Restart();
		// The stored level and score are written after Restart, so the freshly started menu finds
		// them when Continue is clicked.
		PlayerPrefs.SetInt("storedLevel", 4);
		PlayerPrefs.SetInt("storedScore", 300);
		Do("click 400 216", "wait 3");
		Assert.True(GameObject.Find("Simulator"));
		Assert.Equal((4, 300), (GameManager.currentLevel, GameManager.currentScore));
	}

	[Fact]
	public void MoreGamesOpensTheStoreAndGoesGreyASecondLater()
	{
		Do("click 400 144");
		Assert.Contains("open url: " + GameManager.URL_DIGITAL_STORE, Host.log);
		// The material is read once and checked again after the wait, so the second check sees the
		// change made a second after the click.
		var button = GameObject.Find("MoreGamesButton").renderer.material;
		Assert.Equal(1, button.color.r);
		Do("wait 1");
		Assert.Equal(0.56f, button.color.r);
	}

	[Fact]
	public void BannerOpensTheFullGame()
	{
		Do("wait 1");
		var banner = GameObject.Find("FullGameBanner").guiTexture;
		Assert.Equal(WindowManager.rectFullGameBanner, banner.pixelInset);
		Do("click 50 100");
		Assert.Contains("open url: " + GameManager.URL_FULL_GAME, Host.log);
		Assert.DoesNotContain(Host.log, l => l.Contains(GameManager.URL_DIGITAL_STORE));
		Do("wait 1");
		// After a second the banner's x equals minus its width, so it sits wholly left of the
		// origin, and a click on its old spot opens nothing.
		Assert.Equal(-banner.pixelInset.width, banner.pixelInset.x);
		Host.log.Clear();
		Do("click 50 100");
		Assert.DoesNotContain(Host.log, l => l.StartsWith("open url"));
	}

	[Fact]
	public void CreditsScrollBetweenTheirTopAndEndAndClose()
	{
		Do("click 741 421");
		Assert.Contains(TextLibrary.GetString(TextLibrary.TEXT_CREDITS), Drawn("label"));
		var window = Host.drawn.Single(d => d.kind == "window").rect;
		var close = Host.drawn.Single(d => d.text == "Default/close").rect;
		// Both corners of the close button must lie inside the window rectangle.
		Assert.True(window.Contains(new Vector2(close.x, close.y)) && window.Contains(new Vector2(close.x + close.width, close.y + close.height)));
		Do("drag 400 100 400 120 5");
		// A 20-pixel drag gives a scroll position of 20, which the scrollbar entry records as
		// text.
		Assert.Equal("20", Drawn("scrollbar").Single());
		Do("drag 400 0 400 480 10");
		float end = GUI.skin.label.CalcHeight(new GUIContent(TextLibrary.GetString(TextLibrary.TEXT_CREDITS)), WindowManager.rectCredits.width);
		// The largest scroll is the credits text height at the window's width minus the window
		// height; a 900-high text in a 300-high window stops at 600.
		Assert.Equal((end - WindowManager.rectCredits.height).ToString("0"), Drawn("scrollbar").Single());
		Do("drag 400 480 400 0 10");
		// Dragging back past the top clamps the position to 0.
		Assert.Equal("0", Drawn("scrollbar").Single());
		Do("button Default/close");
		Assert.Empty(Drawn("window"));
	}

	[Fact]
	public void OpenFeintButtonOpensTheDashboard()
	{
		Do("click 59 421");
		// The controller must be initialised before the dashboard is opened, in that order.
		Assert.Equal(new[] { "Initialize", "OpenDashboard" }, OpenFeintController.calls);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Do("wait 3.5", "key Escape");
		Assert.Contains("sound: click", Host.log);
		Assert.Contains("Want you will to exit?", Drawn("label"));
		Do("button No");
		Assert.Empty(Drawn("window"));
		// A second Escape reopens the dialog, and Yes sets Host.quit.
		Do("key Escape", "button Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MenuSpeaksTheSystemLanguageOrEnglish()
	{
		Do("language Spanish", "key Escape");
		Assert.Contains("¿Quiere salir?", Drawn("label"));

		Host.Reset();
		Restart();
		// Klingon is not one of the mapped languages, so the English strings are used.
		Do("language Klingon", "key Escape");
		Assert.Contains("Want you will to exit?", Drawn("label"));
	}
}
