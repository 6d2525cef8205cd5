/*
 * Spawns a burst of drone prefabs at a child outlet point when the bike's rigidbody enters this
 * trigger, one every half second until droneNumber exist. It then resets the count so a later
 * entry spawns another burst. Each drone gets its index and an offset spread by that index from
 * random X and Z values chosen once in Start.
 */
using UnityEngine;

/// <summary>
/// Used to Script to create the drones
/// </summary>
public class CreateDrones_CSharp : MonoBehaviour {
	
	private const float spawnDelay = 0.5f;
	
	public Transform dronePrefab;
	public int droneNumber;
	public int droneCount;
	
	private Vector3 dronePosition;
	private Quaternion droneRotation;
	
	private Vector3 presentPosition;
	private Vector3 previousPosition = new Vector3(0f, 0f, 0f);
	
	private Transform DroneOutlet;
	private bool bSpawn;
	
	private float delay;
	
	private DroneMovement_CSharp droneScript;
	private Transform droneClone;
	
	private float randomZ;
	private float randomX;
	
	// Use this for initialization
	void Start () {
		DroneOutlet = transform.FindChild("Drone Outlet Point");
		
		bSpawn = false;
		delay = 0f;
		
		// Levels up to the level manager's first end index use a wider Z range and 3 drones by
		// default; later levels default to 2. A nonzero inspector value for droneNumber is kept.
		if (Application.loadedLevel-3 <= LevelManager_CSharp.Instance.GetLevelEndIndex(0)) {
			randomZ = Random.Range(-7f, 30f);
			if (droneNumber == 0) {
				droneNumber= 3;
			}
		} else {
			randomZ = Random.Range(-2.5f, 9f);
			if (droneNumber == 0) {
				droneNumber= 2;
			}
		}
		
		randomX = Random.Range(80f, 50f);
	}
	
	// Update is called once per frame
	void Update () {
		if (bSpawn) {
			delay += Time.deltaTime;
			
			SpawnDrones();
		}
	}
	
	void OnTriggerEnter(Collider hit) {
		// Only a collider whose attached rigidbody is tagged "bike" starts spawning. The bike
		// controller sets that tag in Start.
		if (hit.attachedRigidbody.CompareTag("bike")) {
			droneRotation = Quaternion.LookRotation(hit.attachedRigidbody.position - DroneOutlet.transform.position);
			bSpawn = true;
		}
	}
	
	void SpawnDrones() {
		//Multiple Drone Spawning
		if (droneCount < droneNumber && delay > spawnDelay) {
			
			AudioHolder_CSharp.Instance.SpawnDrone(DroneOutlet.transform.position);
			
			//Instantiate Drone
			droneClone =  Instantiate(dronePrefab, DroneOutlet.transform.position, Quaternion.identity) as Transform;
			droneScript = droneClone.GetComponent<DroneMovement_CSharp>();
			// Offsets grow with the index. Drone 0 gets (0, randomZ), while drone 2 with randomX
			// 60 and randomZ 5 gets (48, 15).
			droneScript.SetDrone(droneCount, new Vector2(randomX*(droneCount*0.4f), randomZ + Mathf.Abs(randomZ)*droneCount));
			delay = 0f;
			droneCount += 1;
		} else if(droneCount >= droneNumber) {
			droneCount = 0;
			bSpawn = false;
		}
	}
}
