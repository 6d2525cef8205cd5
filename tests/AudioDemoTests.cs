using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioDemoTests : Game
{
	[Fact]
	public void TheShipMovesFiresAndTheInstructionsShow()
	{
		Scenes.Start(Scenes.AudioDemo);
		player.Run(0.5f);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Use left/right arrow keys"));
		Transform ship = Player.Find("Player").transform;
		Host.SetAxis("Horizontal", 1f);
		player.Run(1f);
		Host.SetAxis("Horizontal", 0f);
		Assert.Equal(10f, ship.position.x, 0);
		Tap("Player");
		Transform laser = Player.Find("Laser(Clone)").transform;
		float y = laser.position.y;
		player.Run(0.2f);
		Assert.True(laser.position.y > y);
		Assert.True(player.RunUntil(() => Player.Find("Enemy(Clone)") != null, 2f));
		// An enemy falls as fast, in units a second of game time, at twice the frame rate.
		Transform enemy = Player.Find("Enemy(Clone)").transform;
		float[] speeds = new float[2];
		for (int i = 0; i < 2; i++)
		{
			Time.captureFramerate = 30 * (i + 1);
			y = enemy.position.y;
			float time = Time.time;
			player.Run(0.5f);
			speeds[i] = (y - enemy.position.y) / (Time.time - time);
		}
		Assert.Equal(speeds[0], speeds[1], 1);
	}

	// Keeps the ship under the first enemy the spawner sends, with the arrow keys, until the condition
	// holds; returns that enemy.
	Transform SteerUnderAnEnemy(Func<Transform, bool> until)
	{
		Scenes.Start(Scenes.AudioDemo);
		Transform ship = Player.Find("Player").transform, enemy = null;
		Assert.True(player.RunUntil(() => (enemy = Player.Find("Enemy(Clone)")?.transform) != null, 2f));
		Assert.True(player.RunUntil(() =>
		{
			Host.SetAxis("Horizontal", enemy == null ? 0f : Mathf.Clamp((enemy.position.x - ship.position.x) * 5f, -1f, 1f));
			return until(enemy);
		}, 5f));
		Host.SetAxis("Horizontal", 0f);
		return enemy;
	}

	[Fact]
	public void ALaserDestroysAnEnemyWhoseExplosionIsRemovedWhenFinished()
	{
		bool fired = false;
		float height = 0f;
		Transform enemy = SteerUnderAnEnemy(e =>
		{
			if (e == null) return true;
			height = e.position.y;
			if (!fired && e.position.y < Player.Find("Player").transform.position.y + 3f) { fired = true; player.Tap(new Vector2(640, 360)); }
			return false;
		});
		// Enemies that get past the ship are removed below y -5; this one was shot down above it.
		Assert.True(height > -3f);
		Assert.NotNull(Player.Find("Explosion(Clone)"));
		Assert.True(player.RunUntil(() => Player.Find("Explosion(Clone)") == null, 2f));
	}

	[Fact]
	public void AShipHitByAnEnemyIsGoneForASecond()
	{
		GameObject ship = null;
		SteerUnderAnEnemy(e => !(ship = Player.Find("Player")));
		ship = Host.Objects.First(g => g.name == "Player");
		player.Run(0.5f);
		Assert.False(ship.activeSelf);
		Assert.True(player.RunUntil(() => ship.activeSelf, 0.7f));
	}
}
