/*
 * Calls EffectManager and MusicManager directly once the menu scene has run a frame, and checks
 * the sound and music entries they add to Host.log.
 */
using UnityEngine;
using Xunit;

/// <summary>EffectManager and MusicManager in the menu scene as the example builds it.</summary>
public class SoundTests : Play
{
	[Fact]
	public void EffectsPlayByIdAfterTheirFirstThreeSeconds()
	{
		Do("frames 1");
		EffectManager.PlaySound(SoundsLibrary.COIN);
		// An effect played in the first three seconds leaves no log entry; after 3.1 seconds each
		// call logs its clip name in call order.
		Assert.Empty(Host.log.FindAll(l => l.StartsWith("sound")));
		Do("wait 3.1");
		EffectManager.PlaySound(SoundsLibrary.COIN);
		EffectManager.PlaySound(SoundsLibrary.ACHIEVEMENT);
		Assert.Equal(new[] { "sound: coin", "sound: achievement" }, Host.log.FindAll(l => l.StartsWith("sound")));
	}

	[Fact]
	public void MusicPlaysStopsAndTheMenuStartFadesIt()
	{
		Do("frames 1");
		MusicManager.Play(SoundsLibrary.EFFECT_FLOW_WATER);
		MusicManager.PlayOnce(SoundsLibrary.MUSIC_GAME_FINISH);
		Assert.Equal(new[] { "music: flowMusic", "music: finishMusic" }, Host.log.FindAll(l => l.StartsWith("music")));
		MusicManager.Stop();
		Assert.False(MusicManager.audioSource.isPlaying);

		Do("click 400 288", "frames 10");
		// After the Start click and ten frames the music volume is 1 − 0.12 = 0.88, compared to
		// three decimals.
		Assert.Equal(1 - 0.01f * 12, MusicManager.GetVolume(), 3);
	}
}
