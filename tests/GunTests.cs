/*
 * Tests the bike's guns through the on-screen weapon buttons during a ride. Primary fire knocks
 * out the jump road's trigger and the locked drones, its overload caps a burst at six shots,
 * tapping locks targets, and the secondary button fires a rocket at a wall. Each test starts with
 * Ride(6) and drives frames with player.Run or player.RunUntil. The boolean result of RunUntil is
 * asserted, so a condition that never holds within its time limit fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : Game
{
	[Fact]
	public void BulletsKnockOutTheJumpTargetAndTheJumpRoadDropsOntoItsStand()
	{
		Ride(6);
		RideTo(720f);
		// On a phone a finger is the left mouse button, which is Fire1.
		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 5f);
		// Polling stops at the first frame the trigger object goes inactive, and the road checks
		// below start from that frame.
		Assert.True(player.RunUntil(() => !Player.Find("Jump Road").GetComponent<JumpRoadControl_CSharp>().jumptrigger.activeSelf, 5f));
		Rigidbody road = Player.Find("Jump Road").rigidbody;
		// Landing is detected through isKinematic turning on, and the y check then asserts the
		// road came to rest below zero.
		Assert.True(player.RunUntil(() => road.isKinematic, 5f));
		Assert.True(road.position.y < 0f);
	}

	[Fact]
	public void TheGunOverloadsAfterSixShots()
	{
		Ride(6);
		ShootingScript_CSharp gun = All<ShootingScript_CSharp>()[0];
		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 2f);
		// After 0.75 s of a 2 s hold the count has stopped at six with overload running. Another
		// 0.2 s with the button still held fires no seventh shot, and the count only falls once
		// the overload wears off.
		player.Run(0.75f);
		Assert.Equal(6, gun.bulletCount);
		Assert.True(gun.overload > 0f);
		player.Run(0.2f);
		Assert.Equal(6, gun.bulletCount);
		Assert.True(player.RunUntil(() => gun.bulletCount < 6, 1f));
	}

	[Fact]
	public void LockKeepsThreeTargetsAndFiringShootsThemInOrderForAComboBanner()
	{
		Ride(6);
		Assert.True(player.RunUntil(() => All<DroneMovement_CSharp>().Length == 3 && All<DroneMovement_CSharp>().All(d => d.GetPhase() == 3), 30f));
		RampTrigger_CSharp ramp = All<RampTrigger_CSharp>()[0];
		// Asserting the bike is still short of x 1045 keeps the lock taps from running after this
		// section has been passed.
		Assert.True(Bike.transform.position.x < 1045f);
		DroneMovement_CSharp[] drones = All<DroneMovement_CSharp>();
		// The formation keeps pace ahead of the bike.
		foreach (DroneMovement_CSharp d in drones)
			Assert.True(d.transform.position.x > Bike.transform.position.x + 25f);

		Tap("Ramp Hanger");
		Assert.True(ramp.IsRampLocked());
		// Three drones are tapped but only the first two end up locked, so with the ramp there are
		// three locked targets.
		foreach (DroneMovement_CSharp d in drones) Tap(d);
		Assert.True(drones[0].IsDroneLocked() && drones[1].IsDroneLocked());
		Assert.False(drones[2].IsDroneLocked());

		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 0.2f);
		// A destroyed Unity object compares equal to null, which is how the targets are seen to be
		// gone. drones[2] was never locked, so it stays non-null.
		Assert.True(player.RunUntil(() => ramp == null && drones[0] == null && drones[1] == null, 3f));
		Assert.True(drones[2] != null);
		Assert.Null(Player.Find("Bridge Bike Ramp 1").transform.parent);
		Assert.True(player.RunUntil(() => Player.Find("GUI_Combo").guiTexture.texture.name == "tripleKillTex", 3f));
		Assert.True(player.RunUntil(() => Text("GUI_PointSystem") == "600", 10f));
	}

	[Fact]
	public void ALockedRampShowsTheLockedMarker()
	{
		Ride(6);
		RideTo(700f);
		Tap("Ramp Hanger");
		player.Run(1f);
		Assert.Equal("locked", Player.Find("LockShowObject").renderer.material.name);
	}

	[Fact]
	public void ARocketBreaksTheWallForPoints()
	{
		Ride(6);
		RideTo(750f);
		int health = Bike.GetHealth();
		Tap("HUD_SecondaryWeaponButton");
		// The launcher is ready again only once its holster is back near rest.
		Assert.True(player.RunUntil(() => !Bike.RLauncherActive(), 2f));
		// A local x within 0.6 of zero is what the test accepts as the holster being back near
		// rest.
		Assert.True(Mathf.Abs(Player.Find("Right Holster").transform.localPosition.x) < 0.6f);
		RideTo(1000f);
		Assert.Empty(All<WallCollision_CSharp>());
		Assert.True(Bike.GetHealth() > health - 15);
		Assert.True(player.RunUntil(() => Text("GUI_PointSystem") == "50", 2f));
		// The pieces fall apart and are gone a little later.
		Assert.NotNull(Player.Find("Wall Piece 0"));
		player.Run(3f);
		Assert.Null(Player.Find("Wall Piece 0"));
	}
}
