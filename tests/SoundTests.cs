/*
 * Records each sound Host plays with its volume and checks that effects follow the SFX setting.
 * The wall sounds play at 0.2 and 0.1 by default and the barrel at 0 after the pause menu's SFX
 * button. Once the phase has ended, the FX volume is 0 and the held boost stays silent.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Game
{
	[Fact]
	public void EffectsPlayAtTheSfxSettingAndAreSilentWhenItIsOff()
	{
		Ride(6);
		RideTo(960f);
		Assert.Contains(Host.Sounds, s => s.Key == "wallTrigger" && s.Value == 0.2f);
		Assert.Contains(Host.Sounds, s => s.Key == "wallExplosion" && s.Value == 0.1f);

		Tap("HUD_PauseButton");
		Tap("HUD_SFXButton");
		Tap("HUD_ResumeButton");
		Swipe(false);
		RideTo(1160f);
		Assert.Contains(Host.Sounds, s => s.Key == "barrelExplosion" && s.Value == 0f);
		Assert.DoesNotContain(Host.Sounds, s => s.Key == "barrelExplosion" && s.Value > 0f);
	}

	[Fact]
	public void EffectsAreSilentOnceThePhaseHasEnded()
	{
		Ride(6);
		RideTo(3250f, 60f);
		player.Hold(Player.ScreenPointOf("HUD_BoostButton"), 5f);
		Assert.True(player.RunUntil(() => Manager.GetPhaseEnd(), 60f));
		player.Run(0.1f);
		Assert.Equal(0f, AudioHolder_CSharp.Instance.GetFXVolume());
		// A boost held over the finish line stays silent.
		AudioSource boost = Player.Find("Boost Audio").GetComponent<AudioSource>();
		// Two further frames check that the boost does not start again on a later frame.
		for (int i = 0; i < 2; i++)
		{
			player.Frame();
			Assert.False(boost.isPlaying);
		}
	}
}
