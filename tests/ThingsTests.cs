/*
 * Starts a level with the InLevelWithThings helpers and checks what coins, enemies, crystals and
 * picked-up items do to the player, the score and the pad. StartLevel comes first in every test.
 * Active, Meet and PickUp take a thing by name, by contact or by item type. ScreenPoint gives the
 * screen coordinates a click or hold step takes. firefly's transform and rigidbody are what the
 * tests move and measure, and points are read as changes in Simulator.desireScore.
 */
using UnityEngine;
using Xunit;

/// <summary>Coins, enemies, crystals and the ten items, in a level as the example builds it.</summary>
public class ThingsTests : InLevelWithThings
{
	[Fact]
	public void CoinAddsACoinAndPointsThenHidesAtItsPlace()
	{
		StartLevel();
		var coin = Active("Coin");
		var place = coin.localPosition;
		Meet(coin);
		// One coin adds one coin and 15 points.
		Assert.Equal((1, 15), (GameManager.currentCoins, Simulator.desireScore));
		Assert.Contains("sound: coin", Host.log);
		Assert.False(coin.gameObject.active);
		// The coin is only hidden; it keeps its place.
		Assert.Equal(place, coin.localPosition);
	}

	[Fact]
	public void SnapDrawsNearbyCoinsToThePlayer()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_SNAP_CHRISTALS);
		var coin = Active("Coin");
		// The player is put 2 units beside the coin, not on it, so the count of 1 after ten frames
		// comes from the snap pull.
		firefly.position = coin.position + new Vector3(2, 0, 0);
		Do("frames 10");
		Assert.Equal(1, GameManager.currentCoins);
	}

	[Fact]
	public void LandingOnABatKillsItForPointsAndAJumpAndItComesBack()
	{
		StartLevel();
		var bat = Active("Bat");
		Meet(bat);
		// A bat is worth 55 points, and landing on it also gives the player upward velocity.
		Assert.Equal(55, Simulator.desireScore);
		Assert.Equal(1, Simulator.batThisLevel);
		Assert.True(firefly.rigidbody.velocity.y > 0);
		Assert.Contains("sound: deathEnemy", Host.log);
		var destruction = (Destruction)bat.GetComponent("Destruction");
		Assert.False(bat.gameObject.active);
		Assert.False(destruction.IsLive());
		// After 6.1 seconds the Destruction component reports the bat live again.
		Do("wait 6.1");
		Assert.True(destruction.IsLive());
	}

	[Fact]
	public void BatsAndSpidersSlideOnlyWhilePlaying()
	{
		StartLevel();
		var bat = Active("Bat");
		var spider = Active("Spider");
		var (x, y) = (bat.position.x, spider.position.y);
		Do("frames 10");
		Assert.NotEqual(x, bat.position.x);
		Assert.NotEqual(y, spider.position.y);
		// Escape leaves the playing state, so positions taken one frame later stay the same over
		// the next ten frames.
		Do("key Escape", "frames 1");
		(x, y) = (bat.position.x, spider.position.y);
		Do("frames 10");
		Assert.Equal((x, y), (bat.position.x, spider.position.y));
	}

	[Fact]
	public void TapsOnAnEnemyFlashItAndItsLastHitRemovesIt()
	{
		StartLevel();
		var bat = Active("Bat");
		// The bat is put 10 units in front of the camera, up and to the left, so clicks at its
		// screen point land on it.
		bat.position = Camera.main.transform.position + new Vector3(-4, 2, 10);
		var head = bat.Find("Bat_Head").renderer;
		Do("click " + ScreenPoint(bat.position));
		// A tap swaps the head material to impact, and five frames later it is swapped back.
		Assert.Equal("impact", head.material.name);
		Do("frames 5");
		Assert.NotEqual("impact", head.material.name);
		// Three taps in all bring the bat's 55 points. A fourth adds none, and the object still
		// exists 2.5 seconds later but is gone 0.6 seconds after that.
		Do("click " + ScreenPoint(bat.position), "click " + ScreenPoint(bat.position), "frames 1");
		Assert.Equal(55, Simulator.desireScore);
		Do("click " + ScreenPoint(bat.position), "wait 2.5");
		Assert.Equal(55, Simulator.desireScore);
		Assert.True(bat.gameObject);
		Do("wait 0.6");
		Assert.False(bat.gameObject);
	}

	[Fact]
	public void BadCrystalKillsAnUnarmouredPlayer()
	{
		StartLevel();
		// The test uses whichever bad crystal the level has.
		Meet(GameObject.Find(GameObject.Find("GemThirdKill") ? "GemThirdKill" : "GemMultiKill").transform);
		Assert.Equal(Simulator.STATE_DIE, Simulator.state);
	}

	[Fact]
	public void ArmourKillsEnemiesForPointsAndBreaksCrystals()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_ARMOUR_SOLID);
		Meet(Active("Spider"));
		var plant = Active("Plant_Assesin");
		Meet(plant);
		Meet(Active("Bat"));
		// Armour kills pay 75 for the spider, 150 for the plant and 55 for the bat, 280 in all.
		Assert.Equal(75 + 150 + 55, Simulator.desireScore);
		Do("hold 400 96 185");
		int before = Simulator.desireScore;
		Meet(plant);
		// After the 185-frame hold, meeting the same plant again pays its 150 once more.
		Assert.Equal(150, Simulator.desireScore - before);
		var crystal = GameObject.Find("GemThirdKill") ?? GameObject.Find("GemMultiKill");
		Meet(crystal.transform);
		Assert.Equal(1, Simulator.glassThisLevel);
		Assert.Contains("sound: crystal", Host.log);
		Assert.False(crystal.active);
		// With armour the crystal breaks and is counted without killing the player.
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	[Fact]
	public void JetWaterBlobsKillBatsSpidersAndPlantsAndBreakCrystals()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_JET_WATER);
		// Each target is put 4 units above a point at the pad's height, and a 15-frame hold there
		// fires blobs at it. Its points are the change in desireScore, 0 for the crystal.
		var platformAt = new Vector3(4, GameObject.Find("PushAreaNormal").transform.position.y, 0);
		string hold = "hold " + ScreenPoint(platformAt) + " 15";
		var crystal = GameObject.Find("GemThirdKill") ?? GameObject.Find("GemMultiKill");
		foreach (var (target, points) in new[] { (Active("Bat"), 55), (Active("Spider"), 75), (Active("Plant_Assesin"), 150), (crystal.transform, 0) })
		{
			int before = Simulator.desireScore;
			target.position = platformAt + new Vector3(0, 4, 0);
			Do(hold);
			Assert.Equal(points, Simulator.desireScore - before);
			Assert.False(target.gameObject.active);
		}
		Assert.Contains("sound: blob", Host.log);
		// Each kind is counted once for the level.
		Assert.Equal((1, 1, 1), (Simulator.batThisLevel, Simulator.spiderThisLevel, Simulator.glassThisLevel));
	}

	[Fact]
	public void PadItemsChangeThePadUntilTheirTimeEnds()
	{
		StartLevel();
		var item = PickUp(Item.ITEM_TYPE_DOUBLE_AREA);
		Assert.Contains("sound: item", Host.log);
		// The picked-up item object is gone.
		Assert.False(item);
		Assert.Equal(Simulator.PUSHAREA_TYPE_DOUBLE, Simulator.statePlatform);
		// A later pad item replaces the earlier one.
		PickUp(Item.ITEM_TYPE_MINI_AREA);
		Assert.Equal(Simulator.PUSHAREA_TYPE_MINI, Simulator.statePlatform);
		// The mini pad still holds after 290 frames; 20 more frames end it and the pad is normal
		// again.
		Do("hold 400 96 290");
		Assert.Equal(Simulator.PUSHAREA_TYPE_MINI, Simulator.statePlatform);
		Do("hold 400 96 20");
		Assert.Equal(Simulator.PUSHAREA_TYPE_NORMAL, Simulator.statePlatform);
	}

	[Fact]
	public void PowerBoundKicksSidewaysAtABounce()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_POWER_BOUND);
		Do("hold 400 96 30");
		Assert.Contains("sound: jump", Host.log);
		// The player starts at x 0, so any other x shows the sideways kick.
		Assert.NotEqual(0, firefly.position.x);
	}

	[Fact]
	public void HyperGravityAndSuperJumpClimbFasterAndEndEachOther()
	{
		StartLevel();
		float gravity = Physics.gravity.y;
		PickUp(Item.ITEM_TYPE_HYPER_GRAVITY);
		// Hyper gravity raises gravity by 15% and climb speed by 10%, so −9.81 would become about
		// −11.28.
		Assert.Equal(gravity * 1.15f, Physics.gravity.y, 3);
		Assert.Equal(simulator.velocityNormal * 1.1f, simulator.velocitySpeedY, 3);
		// Super jump switches hyper gravity off and restores gravity, leaving one item counted;
		// 310 frames later it ends and climb speed is normal again.
		PickUp(Item.ITEM_TYPE_SUPER_JUMP);
		Assert.Equal(gravity, Physics.gravity.y, 3);
		Assert.True(Simulator.ITEM_ACTIVE_SUPER_JUMP);
		Assert.False(Simulator.ITEM_ACTIVE_HYPER_GRAVITY);
		Assert.Equal(1, Simulator.itemsAtOnce);
		Do("hold 400 96 310");
		Assert.False(Simulator.ITEM_ACTIVE_SUPER_JUMP);
		Assert.Equal(simulator.velocityNormal, simulator.velocitySpeedY);
	}

	[Fact]
	public void FreeFlyRisesOnlyWhileThePadIsHeld()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_FREE_FLY);
		Do("hold 400 96 10");
		// The player rises during the 10-frame hold, and 30 frames after release the vertical
		// velocity is negative.
		Assert.True(firefly.rigidbody.velocity.y > 0);
		Do("frames 30");
		Assert.True(firefly.rigidbody.velocity.y < 0);
	}

	[Fact]
	public void FlowPlaysItsMusicFollowsThePlatformAndEndsJetWater()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_JET_WATER);
		// Flow switches off the active jet water, leaving one item counted, and its effect object
		// takes the platform's x.
		PickUp(Item.ITEM_TYPE_FLOW);
		Assert.Contains("music: flowMusic", Host.log);
		Assert.False(Simulator.ITEM_ACTIVE_JET_WATER);
		Assert.Equal(1, Simulator.itemsAtOnce);
		Do("hold 440 96 5");
		var flow = GameObject.Find("EffectFlow");
		Assert.True(flow);
		Assert.Equal(Host.objects.Find(o => o.name == "Platform").transform.position.x, flow.transform.position.x);
	}

	[Fact]
	public void ItemsAtOnceCountsThoseThatAreOn()
	{
		StartLevel();
		PickUp(Item.ITEM_TYPE_ARMOUR_SOLID);
		PickUp(Item.ITEM_TYPE_SNAP_CHRISTALS);
		// Two items are not more than 2; the third makes the flag true.
		Assert.False(Simulator.itemsAtOnceMoreThan2);
		PickUp(Item.ITEM_TYPE_POWER_BOUND);
		Assert.Equal(3, Simulator.itemsAtOnce);
		Assert.True(Simulator.itemsAtOnceMoreThan2);
		// After 150 frames a second armour pickup keeps the count at 3 instead of adding one. 200
		// frames later the other two have run out while the renewed armour is still on.
		Do("hold 400 96 150");
		PickUp(Item.ITEM_TYPE_ARMOUR_SOLID);
		Assert.Equal(3, Simulator.itemsAtOnce);
		Do("hold 400 96 200");
		Assert.True(Simulator.ITEM_ACTIVE_ARMOUR_SOLID);
		Assert.Equal(1, Simulator.itemsAtOnce);
	}
}
