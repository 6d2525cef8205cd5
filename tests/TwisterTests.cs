/*
 * Rides phase 6 past x 2320 and follows the twister through its stages. Stage 1 shows the twister
 * combo banner with a distance over 50. Stage 2 puts the twister at the left lane, z -8, from
 * where its distance grows past 50 again.
 */
using UnityEngine;
using Xunit;

public class TwisterTests : Game
{
	[Fact]
	public void TheTwisterAppearsFollowsTheBikeAndJumpsToTheLeftLaneAhead()
	{
		Ride(6);
		Assert.Empty(All<TwisterMovement_CSharp>());
		RideTo(2320f);
		TwisterMovement_CSharp twister = All<TwisterMovement_CSharp>()[0];
		Assert.Equal(1, twister.GetStage());
		Assert.Equal("Twister", twister.tag);
		Assert.True(player.RunUntil(() => Player.Find("GUI_Combo").guiTexture.texture.name == "twisterTex", 10f));
		Assert.True(twister.GetDistance() > 50f);

		Assert.True(player.RunUntil(() => twister.GetStage() == 2, 30f));
		Assert.Equal(-8f, twister.transform.position.z, 3);
		Assert.True(player.RunUntil(() => twister.GetDistance() > 50f, 5f));
	}
}
