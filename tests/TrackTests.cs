/*
 * Rides phase 6 to set x positions and checks the track hazards: sand, the acceltron wall and its
 * lane pull, spikes, a swinging platform with its caution sign and blocks, and the streaming of
 * track sections. Most checks compare values read before and after a RideTo, so each depends on
 * where its hazard sits along x.
 */
using UnityEngine;
using Xunit;

public class TrackTests : Game
{
	[Fact]
	public void SandSlowsTheBikeAndTheAcceltronPullsItToTheCentreLane()
	{
		Ride(6);
		Swipe(true);
		RideTo(1690f);
		float speed = Bike.bikeVelocity;
		player.Run(0.2f);
		// Sand cuts speed to 65 to 75 percent within 0.2 s, so a bike at 140 would read between 91
		// and 105.
		Assert.InRange(Bike.bikeVelocity, speed * 0.65f, speed * 0.75f);

		RideTo(1980f);
		Assert.Equal(8f, Bike.transform.position.z);
		// The wall rises under the middle lane while the bike rides through; a fast bike is past it first.
		Transform wall = Player.Find("Acceltron Wall").transform;
		float low = wall.position.y;
		RideTo(2060f);
		Assert.True(wall.position.y > low + 5f);
		Assert.True(player.RunUntil(() => Bike.GetLaneNumber() == 0 && Bike.bReachedZPoint, 5f));
		// A precision of 3 decimals allows for rounding in the pulled z.
		Assert.Equal(0f, Bike.transform.position.z, 3);
		Assert.True(Bike.bCanControl);

		// The fast bike is through before the busters' rotors come out, and they stay in; the wall sinks
		// back and its sound stops once it is down.
		Transform rotor = Player.Find("Turret 2").transform.Find("Base Rotator/Speed Buster Pivot/Rotor Pivot/Rotor Holder/Rotor Barrel/Rotor Extension/Rotor");
		player.Hold(Player.ScreenPointOf("HUD_BrakeButton"), 30f);
		// Braking for 30 s lets the wall sink below -29.9 and its audio switch off. A rotor scale
		// under 0.11 shows the busters stayed retracted.
		Assert.True(player.RunUntil(() => wall.position.y < -29.9f && !wall.audio.enabled, 30f));
		Assert.True(rotor.localScale.x < 0.11f);
	}

	[Fact]
	public void TheAcceltronWallRisesIntoABikeThatIsTooSlow()
	{
		Ride(6);
		RideTo(1900f);
		player.Hold(Player.ScreenPointOf("HUD_BrakeButton"), 1f);
		player.Run(1.1f);
		Assert.True(Bike.bikeVelocity < 60f);
		Assert.True(player.RunUntil(() => Bike.GetHealth() == 0, 10f));
		// The slow bike loses all its health between x 2080 and 2095.
		Assert.InRange(Bike.transform.position.x, 2080f, 2095f);
	}

	[Fact]
	public void SpikesRiseCostFiveAndHoldTheBikeBack()
	{
		Ride(6);
		Swipe(false);
		RideTo(1280f);
		Transform pivot = Player.Find("Spike Pivot").transform;
		Assert.Equal(0f, pivot.localScale.y);
		int health = Bike.GetHealth();
		RideTo(1358f);
		player.Run(0.05f);
		Assert.True(pivot.localScale.y > 0.1f);
		// Health may drop by 5 or 6 here.
		Assert.InRange(Bike.GetHealth(), health - 6, health - 5);
		Assert.True(Bike.bikeVelocity < 100f);
	}

	[Fact]
	public void TheMovingPlatformSwingsAndWarnsOfItselfAndItsBlocksAppear()
	{
		Ride(6);
		RideTo(950f);
		GUITexture caution = Player.Find("GUI_Caution").guiTexture;
		Transform platform = Player.Find("Moving Platform").transform;
		Assert.NotNull(platform.Find("Moving Platform halo(Clone)"));
		Assert.False(Player.Find("Block 0").renderer.enabled);
		float x = platform.localPosition.x;
		RideTo(1410f);
		Assert.True(caution.enabled);
		Assert.NotEqual(x, platform.localPosition.x);
		Assert.True(Player.Find("Block 0").renderer.enabled);
		RideTo(1860f);
		player.Run(0.1f);
		Assert.False(caution.enabled);
	}

	[Fact]
	public void TheNextSectionStreamsInAndThePassedOneIsCleanedUp()
	{
		Ride(6);
		RideTo(2440f);
		Assert.NotNull(Player.Find("Section A"));
		RideTo(2460f);
		player.Run(0.1f);
		// Either clone name is accepted, and the streamed section sits at x 2650.
		Transform next = (Player.Find("Section B(Clone)") ?? Player.Find("Section A(Clone)")).transform;
		Assert.Equal(2650f, next.position.x);
		Assert.True(player.RunUntil(() => Player.Find("Section A") == null, 3f));
	}
}
