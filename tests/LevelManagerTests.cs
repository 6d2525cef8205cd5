/*
 * Loads scenes in turn and checks what the level manager reports for each: phase name, tutorial
 * flag, fog and the unlocked-phase count. That count only rises, so loading scene 6 after scene 10
 * still reports 8.
 */
using UnityEngine;
using Xunit;

public class LevelManagerTests : Game
{
	/// <summary>
	/// Running 0.1 s after LoadLevel lets the new scene's objects start before the checks read
	/// them.
	/// </summary>
	void Load(int scene)
	{
		Application.LoadLevel(scene);
		player.Run(0.1f);
	}

	[Fact]
	public void EachSceneSetsItsPhaseNameFogAndRaisesTheUnlockedCount()
	{
		Scenes.Start(4);
		player.Run(0.1f);
		Assert.Equal("Tutorial Phase 2", Manager.GetPhaseName());
		Assert.True(Manager.IsTutorialPhase());
		Assert.Equal(0.0015f, RenderSettings.fogDensity);
		Assert.Equal(2, Manager.GetUnlockedPhases());

		Load(8);
		Assert.Equal("Bridge Phase 3", Manager.GetPhaseName());
		Assert.False(Manager.IsTutorialPhase());
		Assert.True(RenderSettings.fog);
		Assert.Equal(6, Manager.GetUnlockedPhases());

		Load(10);
		Assert.Equal("Sewer Phase 2", Manager.GetPhaseName());
		Assert.Equal(0.002f, RenderSettings.fogDensity);
		Assert.Equal(8, Manager.GetUnlockedPhases());

		Load(6);
		Assert.Equal("Bridge Phase 1", Manager.GetPhaseName());
		Assert.Equal(8, Manager.GetUnlockedPhases());

		Load(2);
		Assert.False(RenderSettings.fog);
		Assert.True(Manager.GetLevelStart());
	}
}
