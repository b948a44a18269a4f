/*
 * Each test starts a level and sets the per-level counters that the achievement check reads. It
 * plays the level with held input through Do, then reads the unlocks back, in order, from the
 * recorded calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Simulator.CheckAchievement in a level, every 3 s from 5 s after the start.</summary>
public class AchievementTests : InLevel
{
	/// <summary>
	/// Dropping the first 18 characters of each unlock call leaves only the achievement name.
	/// </summary>
	static string[] Unlocked() => OpenFeintController.calls.Where(c => c.StartsWith("UnlockAchievement")).Select(c => c.Substring(18)).ToArray();

	[Fact]
	public void OneAtATimeWithItsSoundAndNeverTwiceEvenAfterARestart()
	{
		StartLevel();
		Simulator.glassThisLevel = 10;
		Simulator.batThisLevel = 4;
		Simulator.spiderThisLevel = 2;
		Simulator.itemsAtOnceMoreThan2 = true;
		Do("hold 400 96 90");
		// Four counters are met, but the first check unlocks only one of them; the other three
		// follow over the longer hold.
		Assert.Equal(new[] { "DEVASTATION" }, Unlocked());
		Assert.Contains("sound: achievement", Host.log);
		Do("hold 400 96 360");
		Assert.Equal(new[] { "DEVASTATION", "BAT_KILLER", "GREDY", "SPIDER_KILLER" }, Unlocked());
		Assert.Equal(1, PlayerPrefs.GetInt("UNL_BAT_KILLER"));

		// The unlock stored in PlayerPrefs outlasts the reset and restart, so the same bat count
		// unlocks nothing the second time.
		Host.Reset();
		Restart();
		OpenFeintController.calls.Clear();
		StartLevel();
		Simulator.batThisLevel = 4;
		Do("hold 400 96 180");
		Assert.Empty(Unlocked());
	}

	[Fact]
	public void ThreeLevelsInARowAliveMakeMrUntouchableAndADeathStartsAgain()
	{
		GameManager.Initialize();
		GameManager.NextLevel();
		GameManager.NextLevel();
		GameManager.NextLevel();
		Assert.Equal(3, GameManager.levelsCompletedAlive);
		StartLevel(4);
		Do("hold 400 96 90");
		Assert.Equal(new[] { "MR_UNTOUCHABLE" }, Unlocked());
		simulator.Die();
		Assert.Equal(0, GameManager.levelsCompletedAlive);
	}

	[Fact]
	public void FullEditionAchievementsStayBehindTheLiteVersion()
	{
		StartLevel(20);
		GameManager.currentCoins = 1000;
		Do("hold 400 96 180");
		Assert.Empty(Unlocked());
		Config.LITE_VERSION = false;
		Do("hold 400 96 90");
		Assert.Equal(new[] { "FIRST_STEPS" }, Unlocked());
	}

	[Fact]
	public void OfflineNothingIsChecked()
	{
		Host.reachability = NetworkReachability.NotReachable;
		StartLevel();
		Simulator.batThisLevel = 4;
		Do("hold 400 96 180");
		Assert.Empty(Unlocked());
	}
}
