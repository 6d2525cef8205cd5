using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world with the example's scenes, and fails if a script threw.
public abstract class Game : IDisposable
{
	protected readonly Player player = new Player();

	protected Game()
	{
		Host.Reset();
		Scenes.Register();
	}

	public void Dispose() { Assert.Empty(Host.Errors); }

	protected static Vector2 Centre { get { return new Vector2(640, 500); } }
	protected static BikeController_CSharp Bike { get { return BikeController_CSharp.Instance; } }
	protected static LevelManager_CSharp Manager { get { return LevelManager_CSharp.Instance; } }

	// Starts a phase scene and rides past the start line: the phase-start screen, then a tap.
	protected void Ride(int scene)
	{
		Scenes.Start(scene);
		Assert.True(player.RunUntil(() => Manager.GetPhaseStart(), 5f));
		player.Tap(Centre);
		player.Run(0.1f);
	}

	protected void RideTo(float x, float seconds = 40f)
	{
		Assert.True(player.RunUntil(() => Bike.transform.position.x >= x, seconds));
	}

	// A tap where the screen shows the object; a point off the screen is refused.
	protected void Tap(string name) { Tap(Player.ScreenPointOf(name)); }
	protected void Tap(Component target) { Tap(Player.ScreenPointOf(target.gameObject)); }

	void Tap(Vector2 at)
	{
		player.Tap(at);
		player.Run(0.1f);
	}

	// A swipe up moves the bike one lane left (+z), down one lane right.
	protected void Swipe(bool up)
	{
		player.Swipe(new Vector2(640, up ? 300 : 500), new Vector2(640, up ? 500 : 300));
		player.Run(0.1f);
	}

	protected static string Text(string name) { return Player.Find(name).guiText.text; }

	protected static T[] All<T>() where T : Component
	{
		return Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}
}
