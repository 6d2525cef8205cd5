/*
 * Turns a drone's gun toward the bike each frame and fires once the drone's phase is above 2. The
 * drone is read from the grandparent's DroneMovement_CSharp component. The aim target is the bike
 * plus a random x offset, adjusted by a fixed 90-degree yaw and a -23-degree pitch. The gun slerps
 * toward that aim at DDamp times frame time. A timer accumulates frame time, and a shot fires when
 * the timer passes a threshold redrawn each frame between 0.85 and 1.25 seconds, and the drone is
 * at least 30 units ahead of the bike on x.
 */
using UnityEngine;

public class DroneGunOrientation_CSharp : MonoBehaviour 
{
	
	public float DDamp = 6f;
	public Rigidbody prefabDroneBullet;
	public AudioClip laser;
	public int savedTime;
	
	int shootTime;
	float oddEven;
	Vector3 offset = new Vector3( -20f, 0, 0 );
	float shootDistance = 300f;
	float dist;
	
	DroneMovement_CSharp droneScript;
	
	Quaternion initRotation;
	Quaternion deInitRotation;
	
	float droneBulletSpeed;
	BikeController_CSharp bikeSingleton;
	
	// Use this for initialization
	void Start () 
	{
		
		bikeSingleton = BikeController_CSharp.Instance;
		droneScript = transform.parent.transform.parent.GetComponent<DroneMovement_CSharp>();
		
		initRotation = Quaternion.AngleAxis(90.0f, Vector3.up);
		deInitRotation = Quaternion.AngleAxis(-23f, Vector3.right);
		
		droneBulletSpeed = -400f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		orientation();
		
	}
	
	void orientation()
	{
		offset = new Vector3( Random.Range(5.0f, 15.0f), 0, 0 );

		Quaternion droneRotation = Quaternion.LookRotation(bikeSingleton.GetPosition() - transform.position + offset);
		droneRotation *= initRotation * deInitRotation;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, droneRotation, Time.deltaTime * DDamp);
		
		dist = transform.position.x - bikeSingleton.bikePosition.x;

		
		int time = (int)Time.time;
		
		oddEven += Time.deltaTime;
		
		if( droneScript.GetPhase() > 2 )
		{	
			Shoot(time);
		}
		
	}
	
	void Shoot( int seconds )
	{
		
		if (oddEven > Random.Range(0.85f, 1.25f) && dist >= 30f)
		{
			if(AudioHolder_CSharp.Instance.GetFXVolume() == 0)
			{
				audio.volume = 0;
			}
			if(AudioHolder_CSharp.Instance.GetFXVolume() > 0)
			{
				audio.volume = 0.05f;
			}
			audio.PlayOneShot(laser);
			
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(prefabDroneBullet, transform.FindChild("Barrel").transform.position, transform.Find("Barrel").transform.rotation);
			// droneBulletSpeed is -400, so the force pushes the bullet along the gun's negative
			// right axis.
			instantiatedProjectile.AddForce(transform.right * droneBulletSpeed);
			
			
			instantiatedProjectile.tag = "droneBulletProjectile";
			oddEven = 0;
			
		}
		
	}
}
