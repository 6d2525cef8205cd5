/*
 * Drives the 2D menu screens and the 3D menu of scene 2 through taps, holds, swipes and mouse
 * state. It checks the menu singletons' flags, texture names, texts and the loads, urls and
 * quitting that Host records. The 2D tests first open the levels screen, then wait for any screen
 * transition to end before each tap. The phase tests read the warbucks needed to unlock the next
 * phase and the lock texture of each phase.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// This is a property rather than a field, so each read goes back to Instance.
	/// </summary>
	static Menu_GUI_Animation_CSharp Menu { get { return Menu_GUI_Animation_CSharp.Instance; } }

	// The menu camera's start button, then the menu screens' intro up to the levels.
	void OpenLevels()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		player.Tap(Player.ScreenPointOf("Start Button"));
		// The levels screen counts as open only once bAtLevels is set and no transition is
		// running. The 30 s limit covers the whole intro.
		Assert.True(player.RunUntil(() => Menu.bAtLevels && !Menu.bInTransition, 30f));
		player.Run(0.5f);
	}

	void TapWhenIdle(string name)
	{
		// Waiting for bInTransition to clear keeps a tap from landing while screens move. The 0.2
		// s afterwards lets the tap take effect before the caller's checks.
		Assert.True(player.RunUntil(() => !Menu.bInTransition, 5f));
		Tap(name);
		player.Run(0.2f);
	}

	[Fact]
	public void PlayLoadsTheChosenPhase()
	{
		OpenLevels();
		TapWhenIdle("GUI_BridgeLevel");
		Assert.True(player.RunUntil(() => Menu.bAtPhases, 5f));
		TapWhenIdle("GUI_Phase0");
		Assert.True(player.RunUntil(() => Application.loadedLevel == 3, 5f));
	}

	[Fact]
	public void PlayIsRefusedOnALockedPhase()
	{
		OpenLevels();
		TapWhenIdle("GUI_BridgeLevel");
		Assert.True(player.RunUntil(() => Menu.bAtPhases, 5f));
		TapWhenIdle("GUI_PhaseForwardArrow");
		Assert.Equal(1, Menu.GetPhaseIndex());
		TapWhenIdle("GUI_Phase1");
		player.Run(5f);
		// No 'load: scene 4' entry in Host.Said shows that tapping the locked phase started no
		// load.
		Assert.DoesNotContain("load: scene 4", Host.Said);
		Assert.True(Menu.bAtPhases);
		Assert.Equal("phaseLocked", Player.Find("GUI_Phase1").guiTexture.texture.name);
		Assert.Equal("800     to unlock next phase", Text("GUI_NeedWarBucks_Text"));
	}

	[Fact]
	public void ALevelChosenAgainStartsAtItsFirstPhase()
	{
		OpenLevels();
		TapWhenIdle("GUI_BridgeLevel");
		Assert.True(player.RunUntil(() => Menu.bAtPhases, 5f));
		TapWhenIdle("GUI_PhaseForwardArrow");
		TapWhenIdle("GUI_MissionButton");
		Assert.True(player.RunUntil(() => Menu.bAtLevels && !Menu.bAtPhases, 5f));
		TapWhenIdle("GUI_BridgeLevel");
		Assert.True(player.RunUntil(() => Menu.bAtPhases, 5f));
		player.Run(0.5f);
		// Leaving through the mission button and choosing the level again resets the phase index
		// from 1 to 0, and the warbucks text goes back to phase 0's 500.
		Assert.Equal(0, Menu.GetPhaseIndex());
		Assert.Equal("500     to unlock next phase", Text("GUI_NeedWarBucks_Text"));
	}

	[Fact]
	public void APhaseShowsItsRecordAndWarbucksNeededAndARecordAtItsCostUnlocksTheNext()
	{
		PlayerPrefs.SetInt("Tutorial Phase 1", 500);
		OpenLevels();
		TapWhenIdle("GUI_BridgeLevel");
		Assert.True(player.RunUntil(() => Menu.bAtPhases, 5f));
		player.Run(0.5f);
		Assert.Equal("Record: 500", Text("GUI_PhaseRecord_Text"));
		Assert.Equal("500     to unlock next phase", Text("GUI_NeedWarBucks_Text"));
		Assert.Equal(2, Manager.GetUnlockedPhases());
		Assert.NotEqual("phaseLocked", Player.Find("GUI_Phase1").guiTexture.texture.name);
		Assert.Equal("phaseLocked", Player.Find("GUI_Phase2").guiTexture.texture.name);
	}

	[Fact]
	public void SettingsSetSfxMusicAndQualityAndOpenTheCredits()
	{
		OpenLevels();
		TapWhenIdle("GUI_SettingsButton");
		Assert.True(player.RunUntil(() => Menu.bAtSettings, 5f));
		TapWhenIdle("GUI_SFX2");
		TapWhenIdle("GUI_Music2");
		TapWhenIdle("GUI_Quality3");
		// The second SFX and music options set both to 0, and the third quality option sets 2 with
		// a 25 fps cap. The first SFX option then sets it back to 1.
		Assert.Equal(0, Manager.GetSFX());
		Assert.Equal(0, Manager.GetMusic());
		Assert.Equal(2, Manager.GetQuality());
		Assert.Equal(25, Application.targetFrameRate);
		Assert.Equal("blankSelectTex", Player.Find("GUI_SFX2").guiTexture.texture.name);
		TapWhenIdle("GUI_SFX1");
		Assert.Equal(1, Manager.GetSFX());

		TapWhenIdle("GUI_CreditsButton");
		Assert.True(Player.Find("GUI_CreditScreen").guiTexture.enabled);
		TapWhenIdle("GUI_CreditsBackButton");
		Assert.False(Player.Find("GUI_CreditScreen").guiTexture.enabled);
	}
}

/// <summary>
/// Tests the 3D menu scene objects directly, without opening the 2D screens first.
/// </summary>
public class Menu3DTests : Game
{
	[Fact]
	public void StartMovesTheCameraToTheMenuView()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		Tap("Start Button");
		Assert.True(player.RunUntil(() => MenuCamera_CSharp.Instance.bAtMenu, 10f));
		Assert.True(Camera.main.transform.position.z > 18f);
	}

	[Fact]
	public void QuitQuitsASecondLater()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		Tap("Quit Button");
		player.Run(0.5f);
		// Half a second after the tap Host has not quit yet, and after 1.5 s in total it has, so
		// the quit waits about a second.
		Assert.False(Host.Quitted);
		player.Run(1f);
		Assert.True(Host.Quitted);
	}

	[Fact]
	public void BuyOpensTheStoreAddress()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		Tap("Buy Button");
		Assert.Contains(Host.Said, s => s.StartsWith("url: market://details?id="));
	}

	[Fact]
	public void ATouchedButtonIsHighlightedAndAnIdleMenuBlinks()
	{
		Scenes.Start(2);
		player.Run(3f);
		Assert.True(Menu_TouchMaster_CSharp.Instance.bBlink);
		player.Hold(Player.ScreenPointOf("Quit Button"), 0.5f);
		player.Run(0.2f);
		Assert.False(Menu_TouchMaster_CSharp.Instance.bBlink);
		Assert.True(Player.Find("Quit Button").transform.Find("Touch Highlight").renderer.enabled);
		Assert.True(Player.Find("Quit Button Holder").transform.localScale.x > 1f);
	}

	[Fact]
	public void TheMenuBikeRisesSpinsAndTurnsWhenDragged()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		Transform bike = Player.Find("Menu Bike").transform;
		Assert.True(bike.localPosition.y < -10f);
		Assert.True(player.RunUntil(() => bike.localPosition.y > -0.5f, 10f));
		float before = bike.localRotation.eulerAngles.y;
		player.Run(1f);
		Assert.NotEqual(before, bike.localRotation.eulerAngles.y);

		Vector2 at = Player.ScreenPointOf("Menu Bike");
		before = bike.rotation.eulerAngles.y;
		player.Swipe(at, at + new Vector2(-100, 0));
		player.Run(0.1f);
		// Adding 540, taking the remainder by 360 and subtracting 180 maps the yaw change into
		// -180..180, so wrapping past 0 or 360 does no harm. For example, 350 before and 14 after
		// gives (14-350+540)%360-180 = 24, inside the 20 to 26 expected for a 100 pixel left
		// swipe.
		float turned = (bike.rotation.eulerAngles.y - before + 540f) % 360f - 180f;
		Assert.InRange(turned, 20f, 26f);
		Assert.True(bike.GetComponent<MenuBike_Animation_CSharp>().bRotate);
	}

	[Fact]
	public void TheSignLightsUpUnderTheMouseAndAClickReloadsTheMenu()
	{
		Scenes.Start(2);
		player.Run(0.5f);
		Vector2 at = Player.ScreenPointOf("Garage Sign");
		// The second argument is the button state. Pressing and then releasing over the sign, one
		// step at a time with a frame gap each, is what reloads scene 2.
		Host.SetMouse(at, false);
		player.Run(0.1f);
		Assert.Equal(Color.green.g, Player.Find("Garage Sign").renderer.material.color.g);
		Host.SetMouse(at, true);
		player.Run(0.1f);
		Host.SetMouse(at, false);
		player.Run(0.1f);
		Assert.Contains("load: scene 2", Host.Said);
	}
}
