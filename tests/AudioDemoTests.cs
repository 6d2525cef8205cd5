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
	}

	[Fact]
	public void ALaserDestroysAnEnemyWhoseExplosionIsRemovedWhenFinished()
	{
		Scenes.Start(Scenes.AudioDemo);
		player.Run(0.1f);
		GameObject prefab = All<MA_EnemySpawner>()[0].Enemy;
		Transform ship = Player.Find("Player").transform;
		var enemy = (GameObject)Object.Instantiate(prefab, ship.position + new Vector3(0, 4, 0), Quaternion.identity);
		Host.SetMouse(Vector2.zero, true);
		player.Run(0.05f);
		Host.SetMouse(Vector2.zero, false);
		Assert.True(player.RunUntil(() => enemy == null, 2f));
		Assert.Null(Player.Find("Laser(Clone)"));
		Assert.NotNull(Player.Find("Explosion(Clone)"));
		Assert.True(player.RunUntil(() => Player.Find("Explosion(Clone)") == null, 2f));
	}

	[Fact]
	public void AShipHitByAnEnemyIsGoneForASecond()
	{
		Scenes.Start(Scenes.AudioDemo);
		player.Run(0.1f);
		GameObject prefab = All<MA_EnemySpawner>()[0].Enemy;
		GameObject ship = Player.Find("Player");
		Object.Instantiate(prefab, ship.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
		player.Run(0.2f);
		Assert.False(ship.activeSelf);
		player.Run(0.5f);
		Assert.False(ship.activeSelf);
		player.Run(0.6f);
		Assert.True(ship.activeSelf);
	}
}
