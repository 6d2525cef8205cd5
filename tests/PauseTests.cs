/*
 * Pauses a ride with the HUD pause button and checks that a time scale of 0 freezes the bike under
 * the pause menu, that resume moves it on, and that the garage button loads scene 2 with the time
 * scale back at 1.
 */
using UnityEngine;
using Xunit;

public class PauseTests : Game
{
	void Pause()
	{
		Ride(6);
		player.Run(2f);
		Tap("HUD_PauseButton");
		player.Run(0.2f);
	}

	[Fact]
	public void PauseFreezesTimeUnderThePauseMenuUntilResumed()
	{
		Pause();
		Assert.True(Manager.GetPause());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Player.Find("GUI_PauseMenu").guiTexture.enabled);
		float x = Bike.transform.position.x;
		player.Run(2f);
		Assert.Equal(x, Bike.transform.position.x);

		Tap("HUD_ResumeButton");
		player.Run(1f);
		Assert.False(Manager.GetPause());
		Assert.False(Player.Find("GUI_PauseMenu").guiTexture.enabled);
		Assert.True(Bike.transform.position.x > x + 20f);
	}

	[Fact]
	public void ThePauseMenuGoesBackToTheMenu()
	{
		Pause();
		Tap("HUD_GarageButton");
		player.Run(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}
}
