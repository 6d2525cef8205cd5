/*
 * Reactivates the Player one second after it is found inactive.
 */
using UnityEngine;

public class MA_PlayerSpawnerControl : MonoBehaviour {
	public GameObject Player;
	private float nextSpawnTime;
	
	void Awake()
	{
		useGUILayout = false;
		nextSpawnTime = -1f;
	}

	private bool PlayerActive
	{
		get
		{
			return Player.activeInHierarchy;
		}
	}
	void Update()
	{
		if (!PlayerActive)
		{
			// -1 means no respawn is pending, so the first inactive frame sets the deadline.
			if (nextSpawnTime < 0)
			{
				nextSpawnTime = Time.time + 1f;
			}
			if (Time.time >= nextSpawnTime)
			{
				Player.SetActive(true);
				nextSpawnTime = -1f;
			}
		}
	}
}
