/*
 * Drives the bike with swipes, HUD buttons, keys and axes, and checks speed, gear, lane and z
 * position. Lanes -1 and 1 sit at z -8 and 8. Boost lifts maxVelocity from 140 to 190 until the
 * boost bar runs empty.
 */
using UnityEngine;
using Xunit;

public class RideTests : Game
{
	[Fact]
	public void TheBikeSpeedsUpShiftsGearsChangesLaneAndBrakes()
	{
		Ride(6);
		Assert.True(player.RunUntil(() => Bike.bikeVelocity > 135f, 15f));
		Assert.True(Bike.CurrentGear >= 3);
		// Above 135 but no more than 141 shows the speed levelling off near the 140 maximum.
		Assert.True(Bike.bikeVelocity <= 141f);

		Swipe(true);
		Assert.True(player.RunUntil(() => Bike.bReachedZPoint && Bike.GetLaneNumber() == 1, 5f));
		Assert.Equal(8f, Bike.transform.position.z);

		player.Hold(Player.ScreenPointOf("HUD_BrakeButton"), 1f);
		player.Run(1f);
		Assert.True(Bike.bikeVelocity < 70f);
	}

	[Fact]
	public void BoostRaisesTopSpeedUntilTheBarEmptiesAndWaitsForItToRefill()
	{
		Ride(6);
		Assert.True(player.RunUntil(() => Bike.bikeVelocity > 135f, 15f));
		player.Hold(Player.ScreenPointOf("HUD_BoostButton"), 10f);
		Assert.True(player.RunUntil(() => Bike.bikeVelocity > 160f, 5f));
		Assert.Equal(190f, Bike.maxVelocity);
		// Held on, the empty bar turns the boost off and keeps it off until it has refilled.
		Assert.True(player.RunUntil(() => Bike.maxVelocity == 140f, 8f));
		player.Run(1f);
		Assert.Equal(140f, Bike.maxVelocity);

		// Eight seconds without boosting let the bar refill, so a fresh hold lifts maxVelocity to
		// 190 again.
		player.Run(8f);
		player.Hold(Player.ScreenPointOf("HUD_BoostButton"), 1f);
		player.Run(0.5f);
		Assert.Equal(190f, Bike.maxVelocity);
	}

	[Fact]
	public void KeysAndAxesDriveTheBikeToo()
	{
		Ride(6);
		player.Run(2f);
		Host.SetButton("Strafe_Right", true);
		player.Run(0.1f);
		Host.SetButton("Strafe_Right", false);
		Assert.True(player.RunUntil(() => Bike.bReachedZPoint && Bike.GetLaneNumber() == -1, 5f));
		// Past the outer lane there is no further lane.
		Swipe(false);
		player.Run(1f);
		Assert.Equal(-8f, Bike.transform.position.z);

		Assert.True(player.RunUntil(() => Bike.bikeVelocity > 100f, 10f));
		// A Vertical axis of -1 brakes the bike as the brake button does.
		Host.SetAxis("Vertical", -1f);
		player.Run(1f);
		Assert.True(Bike.bikeVelocity < 50f);
	}
}
