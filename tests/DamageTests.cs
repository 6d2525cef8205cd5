using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : Game
{
	[Fact]
	public void HazardsInTheRightLaneTakeHealthUntilTheBikeDiesUnderTheDeadOverlay()
	{
		Ride(6);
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

	[Fact]
	public void AGrenadeCostsTen()
	{
		Ride(6);
		player.Run(2f);
		// The twister's grenade, thrown as its gun throws it.
		Transform twister = All<TwisterTrigger_CSharp>()[0].twisterPrefab;
		Rigidbody grenade = twister.GetComponentInChildren<GrenadeShoot_CSharp>().GrenadePrefab;
		var thrown = (Rigidbody)Object.Instantiate(grenade, Bike.transform.position + new Vector3(10, 0, 0), Quaternion.identity);
		thrown.tag = "TwisterGrenade";
		int health = Bike.GetHealth();
		player.Run(0.5f);
		Assert.Equal(health - 10, Bike.GetHealth());
		Assert.Null(GameObject.Find("Grenade(Clone)"));
	}

	[Fact]
	public void ABikeStuckInTheRoadDies()
	{
		Ride(6);
		player.Run(1f);
		Bike.rigidbody.position = new Vector3(Bike.transform.position.x, -4f, 0f);
		player.Run(0.1f);
		Assert.Equal(0, Bike.GetHealth());
		Assert.Contains("print: I am stuck", Host.Said);
	}
}
