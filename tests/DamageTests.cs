/*
 * Rides scene 6 through Game's Ride and RideTo helpers and checks what each hazard does to the
 * bike's health, speed and shield. The tests wait on world state with RunUntil, so a hazard that
 * never comes fails an assertion and does not hang. CostOf measures a single hit by comparing
 * health before and after the named object is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : Game
{
	[Fact]
	public void HazardsInTheRightLaneTakeHealthUntilTheBikeDiesUnderTheDeadOverlay()
	{
		Ride(6);
		// A hazard in the right lane between x 1140 and 1160 must cost at least 5 health, and
		// afterwards no active LandStationaryObstacle_CSharp is left.
		Swipe(false);
		RideTo(1140f);
		int health = Bike.GetHealth();
		RideTo(1160f);
		Assert.True(Bike.GetHealth() <= health - 5);
		Assert.Empty(All<LandStationaryObstacle_CSharp>());

		Assert.True(player.RunUntil(() => Bike.GetHealth() == 0, 10f));
		Assert.False(Bike.bCanControl);
		Assert.True(player.RunUntil(() => Manager.IsDead(), 30f));
		player.Run(0.5f);
		GUITexture overlay = Player.Find("GUI_Out Of Time").guiTexture;
		Assert.Equal("deathTexture", overlay.texture.name);
		Assert.Equal(0.6f, overlay.color.a, 3);
		Assert.Equal(0f, Time.timeScale);

		// The garage tap is made while timeScale is 0 and must still load level 2 and clear the
		// dead state.
		Tap("HUD_GarageButton");
		player.Run(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Manager.IsDead());
	}

	[Fact]
	public void AWallCostsFifteenSlowsTheBikeAndShakesTheShield()
	{
		Ride(6);
		RideTo(935f);
		int health = Bike.GetHealth();
		float speed = Bike.bikeVelocity;
		RideTo(960f, 2f);
		player.Run(0.05f);
		Assert.InRange(Bike.GetHealth(), health - 16, health - 15);
		Assert.True(Bike.bikeVelocity < speed);
		ShieldReaction_CSharp shield = Player.Find("sphere").GetComponent<ShieldReaction_CSharp>();
		Assert.Equal(2f, shield.GetTile());
		Assert.Equal("normalDamage", shield.renderer.material.mainTexture.name);
	}

	[Fact]
	public void DroneBulletsCostOneEach()
	{
		Ride(6);
		Assert.True(player.RunUntil(() => Bike.GetHealth() < 100, 20f));
		Assert.Equal(99, Bike.GetHealth());
		Assert.True(Host.Objects.Any(g => g.name == "Bullet Explosion(Clone)"));
	}

	// Waits for the named thing, then runs until it is gone; checks that the hit slowed the bike and
	// returns the health the bike lost then.
	int CostOf(string name, float seconds)
	{
		GameObject thing = null;
		Assert.True(player.RunUntil(() => (thing = Player.Find(name)) != null, 20f));
		int before = Bike.GetHealth();
		float speed = 0f;
		// Health and x velocity are sampled on each frame while the thing still exists, so when it
		// is gone they hold the last frame before that. For example, a sample of 100 and then 90
		// after it is gone gives a cost of 10.
		Assert.True(player.RunUntil(() => { if (thing == null) return true; before = Bike.GetHealth(); speed = Bike.rigidbody.velocity.x; return false; }, seconds));
		Assert.True(Bike.rigidbody.velocity.x < speed);
		return before - Bike.GetHealth();
	}

	[Fact]
	public void TheTwistersShockSlowsABikeThatWaitsForItAndItsGrenadesCostTen()
	{
		Ride(6);
		RideTo(2300f);
		// The purge lands on the road ahead; its spark runs to the road's side and the shock stretches back.
		GameObject purge = null;
		Assert.True(player.RunUntil(() => (purge = Player.Find("Purge(Clone)")) != null && purge.collider == null, 20f));
		Collider shock = purge.transform.Find("Spark Right/PurgeScalePivot/Purge Shock").collider;
		Assert.True(player.RunUntil(() => shock.transform.parent.localScale.z < -5f, 2f));
		// Brakes in 0.3 s pulses, with no limit on tries, until the shock's collider is on, so the
		// bike is still behind it.
		while (!shock.enabled)
		{
			player.Hold(Player.ScreenPointOf("HUD_BrakeButton"), 0.3f);
			player.Run(0.3f);
		}
		Assert.True(Bike.transform.position.x < shock.transform.position.x);
		Assert.True(player.RunUntil(() => !Bike.bCanAccelerate, 5f));
		Assert.Equal("purgeDamage", Player.Find("sphere").renderer.material.mainTexture.name);
		Assert.Equal(10, CostOf("Grenade(Clone)", 10f));
	}

	[Fact]
	public void ABikeBoostingIntoTheOilMeetsTheTwistersPurgeInFlight()
	{
		Ride(6);
		RideTo(2140f);
		player.Hold(Player.ScreenPointOf("HUD_BoostButton"), 3f);
		Assert.Equal(10, CostOf("Purge(Clone)", 5f));
	}

	[Fact]
	public void ABikeStuckInTheRoadDies()
	{
		Ride(6);
		player.Run(1f);
		// Moves the body to y -4, inside the road; the bike then reports it is stuck and its
		// health drops to 0.
		Bike.rigidbody.position = new Vector3(Bike.transform.position.x, -4f, 0f);
		player.Run(0.1f);
		Assert.Equal(0, Bike.GetHealth());
		Assert.Contains("print: I am stuck", Host.Said);
	}
}
