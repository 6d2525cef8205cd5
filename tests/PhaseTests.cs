/*
 * Rides phases to their end and checks the end screen. The time bonus is the remaining time times
 * 10, rounded, the kill bonus is added to it, and the saved record only rises. The next, restart
 * and garage buttons load the following phase, the same scene or the menu, and the last phase
 * shows a congratulations texture instead. One test runs the ride on another task under a time
 * limit, so a hang fails the test instead of blocking it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PhaseTests : Game
{
	void RideToTheEnd()
	{
		// Waits up to 60 s for the phase to end, then half a second for the end screen to fill in.
		Assert.True(player.RunUntil(() => Manager.GetPhaseEnd(), 60f));
		player.Run(0.5f);
	}

	[Fact]
	public void FinishingScoresTimeAndKillBonusSavesTheRecordAndUnlocksTheNextPhase()
	{
		Ride(6);
		RideTo(700f);
		Tap("HUD_SecondaryWeaponButton");
		RideToTheEnd();
		Assert.True(Bike.bIsInvincible);
		Assert.Equal(0f, Time.timeScale);
		// For example, 12.34 s remaining gives a time bonus of 123. With the rocket kill's 50, the
		// phase total reads 173 and is stored as the record.
		int timeBonus = Mathf.RoundToInt(Manager.GetTimeRemaining() * 10f);
		Assert.Equal(timeBonus.ToString(), Text("GUI_TimeBonus"));
		Assert.Equal("50", Text("GUI_KillBonus"));
		Assert.Equal((timeBonus + 50).ToString(), Text("GUI_PhaseWarBucks"));
		Assert.Equal(timeBonus + 50, PlayerPrefs.GetInt("Bridge Phase 1"));
		Assert.True(Player.Find("GUI_NewRecordStars").guiTexture.enabled);
		Assert.True(Player.Find("GUI_NewPhaseUnlocked").guiTexture.enabled);
		Assert.True(Player.Find("HUD_NextPhaseButton").guiTexture.enabled);

		Tap("HUD_NextPhaseButton");
		Assert.True(player.RunUntil(() => Application.loadedLevel == 7, 2f));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Bridge Phase 2", Manager.GetPhaseName());
		// A ride with no kills has no kill bonus.
		Assert.True(player.RunUntil(() => Manager.GetPhaseStart(), 2f));
		// The next phase waits at its start, and a tap sets the ride going.
		player.Tap(Centre);
		RideToTheEnd();
		Assert.Equal("0", Text("GUI_KillBonus"));
	}

	[Fact]
	public void ALowerScoreKeepsTheRecordAndRestartReplaysThePhase()
	{
		// A stored record of 99999 means the lower score must not overwrite it and no record stars
		// show.
		PlayerPrefs.SetInt("Bridge Phase 1", 99999);
		Ride(6);
		RideToTheEnd();
		Assert.Equal(99999, PlayerPrefs.GetInt("Bridge Phase 1"));
		Assert.False(Player.Find("GUI_NewRecordStars").guiTexture.enabled);
		Tap("HUD_LevelEndRestartPhaseButton");
		Assert.True(player.RunUntil(() => Manager.GetPhaseStart() == false && Bike.transform.position.x < 20f, 2f));
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void TheLastPhaseShowsTheFinalScreenWithoutANextButton()
	{
		Ride(10);
		RideToTheEnd();
		Assert.Equal("gui_Congrats", Player.Find("GUI_NewPhaseUnlocked").guiTexture.texture.name);
		Assert.False(Player.Find("HUD_NextPhaseButton").activeInHierarchy && Player.Find("HUD_NextPhaseButton").guiTexture.enabled);
		Tap("HUD_LevelEndGarageButton");
		Assert.True(player.RunUntil(() => Application.loadedLevel == 2, 2f));
	}

	[Fact]
	public void BrakingAllTheWayRunsOutOfTimeWithTheClockBlinkingUnderFifty()
	{
		Ride(6);
		player.Hold(Player.ScreenPointOf("HUD_BrakeButton"), 400f);
		// The clock counts the player's seconds on a device that renders slower than the chosen frame rate.
		float clock = float.Parse(Text("GUI_Timer"));
		player.Run(2f);
		// Two seconds of play must take the displayed clock down by about two, within 0.1 either
		// way.
		Assert.InRange(clock - float.Parse(Text("GUI_Timer")), 1.9f, 2.1f);
		Assert.True(player.RunUntil(() => Manager.GetTimeRemaining() >= 0f && Text("GUI_Timer").StartsWith("49"), 400f));
		Assert.Equal(Color.yellow.g, Player.Find("GUI_Timer").guiText.color.g);
		Assert.True(player.RunUntil(() => Manager.IsTimeOut(), 60f));
		player.Run(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("outOfTimetexture", Player.Find("GUI_Out Of Time").guiTexture.texture.name);
		Tap("HUD_RestartButton");
		Assert.True(player.RunUntil(() => Manager.GetPhaseStart(), 2f));
		player.Tap(Centre);
		player.Run(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Manager.IsTimeOut());
	}

	[Fact]
	public async Task ABikePastTheFinishLineEnteringTheKillZoneDoesNotHang()
	{
		Ride(6);
		// A game that hangs never returns from the frame; a ride the guard gives up on stops at its next
		// frame, so it leaves the world to the tests after this one.
		var stop = new CancellationTokenSource();
		// The ride runs on a pool thread so this method can give up after 60 s of real time.
		// Cancelling stop makes the ride's condition true at its next frame, which ends it.
		Task ride = Task.Run(() => player.RunUntil(() => stop.IsCancellationRequested || Manager.GetPhaseEnd(), 60f));
		Task first = await Task.WhenAny(ride, Task.Delay(TimeSpan.FromSeconds(60)));
		stop.Cancel();
		// The ride task finishing first means the phase end was reached without hanging.
		Assert.Same(ride, first);
		Assert.True(Manager.GetPhaseEnd());
		Assert.True(Bike.transform.position.x > 3350f);
		Assert.Null(CameraScroll_CSharp.Instance.GetTarget());
	}
}
