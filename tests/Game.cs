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

	// Starts a phase scene and rides past the start line: the phase-start screen, then a tap.
	protected void Ride(int scene)
	{
		Scenes.Start(scene);
		Assert.True(player.RunUntil(() => LevelManager_CSharp.Instance.GetPhaseStart(), 5f));
		player.Tap(Centre);
		player.Run(0.1f);
	}

	protected static T[] All<T>() where T : Component
	{
		return Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}
}
