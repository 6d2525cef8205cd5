/*
 * Blows up this obstacle when a rocketProjectile hits it: awards 50 points and plays the barrel
 * sound, spawns the explosion prefab, destroys itself, and removes the explosion after 1.5
 * seconds.
 */
using UnityEngine;

public class LandStationaryObstacle_CSharp : MonoBehaviour {

	private const int barrelHitPoints = 50;

	public Transform obstacleExposionPrefab;

	private bool bHit;

	// Use this for initialization
	void Start () 
	{
		bHit = false;
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.CompareTag("rocketProjectile")) 
		{
			// Destroy waits until the end of the frame, so this flag keeps a second hit in the
			// same frame from scoring again.
			if(!bHit)
			{
				bHit = true;
				GUI_Points_CSharp.Instance.CalculatePoints(barrelHitPoints);
				AudioHolder_CSharp.Instance.BarrelExplosion(transform.position);
			}
			Transform obstacleExplode = Instantiate(obstacleExposionPrefab, transform.position, Quaternion.identity) as Transform;
			Destroy (this.gameObject);
			Destroy (obstacleExplode.gameObject, 1.5f);
		}
	}
}
