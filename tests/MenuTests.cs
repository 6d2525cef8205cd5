using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	Menu_GUI_Animation_CSharp menu { get { return Menu_GUI_Animation_CSharp.Instance; } }

	// The menu camera's start button, then the menu screens' intro up to the levels.
	void OpenLevels()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		player.Tap(Player.ScreenPointOf("Start Button"));
		Assert.True(player.RunUntil(() => menu.bAtLevels && !menu.bInTransition, 30f));
		player.Run(0.5f);
	}

	void TapWhenIdle(string name)
	{
		Assert.True(player.RunUntil(() => !menu.bInTransition, 5f));
		player.Tap(Player.ScreenPointOf(name));
		player.Run(0.3f);
	}

	[Fact]
	public void PlayIsRefusedOnALockedPhase()
	{
		OpenLevels();
		TapWhenIdle("GUI_LevelForwardArrow");
		TapWhenIdle("GUI_SewerLevel");
		Assert.True(player.RunUntil(() => menu.bAtPhases, 5f));
		Assert.Equal(6, menu.GetPhaseIndex());
		Assert.Equal("phase locked", Player.Find("GUI_Phase6").guiTexture.texture.name);

		TapWhenIdle("GUI_Phase6");
		player.Run(5f);
		Assert.Equal(2, Application.loadedLevel);
	}
}
