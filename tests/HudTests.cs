/*
 * Rides phase 6 to x 960 and checks the HUD there. The caution sign is on, the map marker's
 * pixelInset.x is larger than at the start, the mid boost gauge was drawn, and the health bar
 * shrinks below 90 percent of its width within eight seconds.
 */
using UnityEngine;
using Xunit;

public class HudTests : Game
{
	[Fact]
	public void TheHudShowsHealthTheBikeOnTheMapTheGaugeAndACautionSign()
	{
		Ride(6);
		player.Run(1f);
		float marker = Player.Find("GUI_PositionHighlight").guiTexture.pixelInset.x;
		Assert.Contains("[Boost_Mid]", Host.Drawn);

		RideTo(960f);
		Assert.True(Player.Find("GUI_Caution").guiTexture.enabled);
		Assert.True(Player.Find("GUI_PositionHighlight").guiTexture.pixelInset.x > marker);
		// The bar eases down toward the health the wall left.
		float width = Player.Find("GUI_HealthBar").guiTexture.pixelInset.width;
		Assert.True(player.RunUntil(() => Player.Find("GUI_HealthBar").guiTexture.pixelInset.width < width * 0.9f, 8f));
	}
}
