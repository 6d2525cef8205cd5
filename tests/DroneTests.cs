using System.Linq;
using UnityEngine;
using Xunit;

public class DroneTests : Game
{
	[Fact]
	public void DronesTakeTheirSlotsAheadOfTheBikeAndALockedOneIsShotDown()
	{
		Ride(6);
		BikeController_CSharp bike = BikeController_CSharp.Instance;
		Assert.True(player.RunUntil(() => All<DroneMovement_CSharp>().Length == 3 && All<DroneMovement_CSharp>().All(d => d.GetPhase() == 3), 30f));
		foreach (DroneMovement_CSharp d in All<DroneMovement_CSharp>())
			Assert.True(d.transform.position.x > bike.transform.position.x + 25f);

		DroneMovement_CSharp drone = All<DroneMovement_CSharp>()[0];
		Tap(drone);
		player.Run(0.1f);
		Assert.True(drone.IsDroneLocked());

		player.Hold(Player.ScreenPointOf("HUD_PrimaryWeaponButton"), 0.3f);
		Assert.True(player.RunUntil(() => drone == null, 3f));
		Assert.Equal(2, All<DroneMovement_CSharp>().Length);
		Assert.True(player.RunUntil(() => Player.Find("GUI_PointSystem").guiText.text == "100", 3f));
	}
}
