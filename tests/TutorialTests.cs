/*
 * Plays tutorial scenes 3, 4 and 5 and checks each overlay and the time scale it sets. Time stops
 * at 0 until the swipe or the rocket button, runs at 0.3 during the drone lesson and at 0.001 for
 * about four seconds of boost explanation, then returns to 1. The last tutorial phase locks and
 * shoots three drones, then asks for the ramp to be locked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Game
{
	/// <summary>
	/// Looks the overlay up by name on each call, so it reads the current scene's object.
	/// </summary>
	static GUITexture Overlay(string name) { return Player.Find(name).guiTexture; }

	void SwipePastTheFirstTutorial()
	{
		Ride(3);
		// The first tutorial stops time completely, so waiting for scale 0 finds the swipe prompt.
		Assert.True(player.RunUntil(() => Time.timeScale == 0f, 20f));
		Assert.True(Overlay("GUI_SwipeToDodge").enabled);
		Assert.True(Tutorials_CSharp.Instance.bSwipe);
		Swipe(true);
	}

	[Fact]
	public void TheSwipeTutorialHoldsTimeUntilTheSwipe()
	{
		SwipePastTheFirstTutorial();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Overlay("GUI_SwipeToDodge").enabled);
		Assert.True(player.RunUntil(() => Bike.GetLaneNumber() == 1 && Bike.bReachedZPoint, 5f));
	}

	[Fact]
	public void TheDroneTutorialSlowsTimeAndLetsADroneBeLocked()
	{
		SwipePastTheFirstTutorial();
		RideTo(270f);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.True(Overlay("GUI_SingleDrone").enabled);
		// Drones are tapped only once they report GetPhase() == 3, as in the gun tests.
		Assert.True(player.RunUntil(() => All<DroneMovement_CSharp>().Length > 0 && All<DroneMovement_CSharp>()[0].GetPhase() == 3, 30f));
		DroneMovement_CSharp drone = All<DroneMovement_CSharp>()[0];
		Tap(drone);
		player.Run(0.1f);
		Assert.True(drone.IsDroneLocked());
		Assert.Equal("shootDroneTex", Overlay("GUI_SingleDrone").texture.name);
		// Firing at it closes the tutorial.
		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 0.3f);
		// A destroyed Unity object compares equal to null, so this waits for the shot drone to be
		// gone.
		Assert.True(player.RunUntil(() => drone == null, 3f));
		Assert.False(Overlay("GUI_SingleDrone").enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheBoostExplanationAlmostStopsTimeThenGoesOnByItself()
	{
		SwipePastTheFirstTutorial();
		RideTo(990f, 60f);
		Assert.True(player.RunUntil(() => Time.timeScale == 0.001f, 5f));
		Assert.True(Overlay("GUI_BoostExplain").enabled);
		// Running 4.2 s covers the near-stopped explanation, after which time is back to 1 and the
		// overlay hidden.
		player.Run(4.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Overlay("GUI_BoostExplain").enabled);
	}

	[Fact]
	public void TheRocketTutorialClosesOnTheRocketButton()
	{
		Ride(4);
		Assert.True(player.RunUntil(() => Time.timeScale == 0f, 20f));
		Assert.True(Overlay("GUI_Rocket").enabled);
		Tap("HUD_SecondaryWeaponButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Overlay("GUI_Rocket").enabled);
		Assert.True(Bike.RLauncherActive());
	}

	[Fact]
	public void InTheLastTutorialPhaseDronesAreLockedAndFiredAtThenTheRampIsLocked()
	{
		Ride(5);
		Assert.True(player.RunUntil(() => Overlay("GUI_SingleDrone").enabled, 20f));
		Assert.True(player.RunUntil(() => All<DroneMovement_CSharp>().Length == 3 && All<DroneMovement_CSharp>().All(d => d.GetPhase() == 3), 30f));
		foreach (DroneMovement_CSharp d in All<DroneMovement_CSharp>())
		{
			Tap(d);
			Assert.True(d.IsDroneLocked());
		}
		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 0.3f);
		Assert.True(player.RunUntil(() => All<DroneMovement_CSharp>().Length == 0, 10f));

		Assert.True(player.RunUntil(() => Overlay("GUI_RampHanger").enabled, 30f));
		Tap("Ramp Hanger");
		Assert.True(All<RampTrigger_CSharp>()[0].IsRampLocked());
	}
}
