using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PhaseTests : Game
{
	[Fact]
	public async Task ABikePastTheFinishLineEnteringTheKillZoneDoesNotHang()
	{
		Ride(6);
		// A game that hangs never returns from the frame.
		Task ride = Task.Run(() => player.RunUntil(() => LevelManager_CSharp.Instance.GetPhaseEnd(), 60f));
		Assert.Same(ride, await Task.WhenAny(ride, Task.Delay(TimeSpan.FromSeconds(60))));
		Assert.True(LevelManager_CSharp.Instance.GetPhaseEnd());
		Assert.True(BikeController_CSharp.Instance.transform.position.x > 3050f);
		Assert.Null(CameraScroll_CSharp.Instance.GetTarget());
	}
}
