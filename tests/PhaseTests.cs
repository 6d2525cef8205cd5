using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PhaseTests : Game
{
	[Fact]
	public void ABikePastTheFinishLineEnteringTheKillZoneDoesNotHang()
	{
		Ride(6);
		// A game that hangs never returns from the frame.
		bool finished = Task.Run(() => player.RunUntil(() => LevelManager_CSharp.Instance.GetPhaseEnd(), 60f)).Wait(TimeSpan.FromSeconds(60));
		Assert.True(finished);
		Assert.True(LevelManager_CSharp.Instance.GetPhaseEnd());
		Assert.True(BikeController_CSharp.Instance.transform.position.x > 3050f);
		Assert.Null(CameraScroll_CSharp.Instance.GetTarget());
	}
}
