/*
 * Every 0.3 to 0.7 seconds, spawns one to four Enemy copies at this object's position.
 */
using UnityEngine;
public class MA_EnemySpawner : MonoBehaviour {
	public GameObject Enemy;
	private Transform trans;
	private float nextSpawnTime;
	
	void Awake(){
		useGUILayout = false;
		trans = transform;
		nextSpawnTime = Time.time + Random.Range(.3f, .7f);
	}
	
	void Update () {
		if (Time.time >= nextSpawnTime) {
			Vector3 screenPosition = trans.position;
			int numberToSpawn = Random.Range(1, 5);
			for (int i = 0; i < numberToSpawn; i++) {
				// Each offset builds on the previous enemy's x, so a wave can drift up to 24 units
				// sideways.
				screenPosition.x = Random.Range(screenPosition.x - 6f, screenPosition.x + 6f);
				Instantiate(Enemy, screenPosition, Enemy.transform.rotation);
			}
			nextSpawnTime = Time.time + Random.Range(.3f, .7f);
		}
	}
}
