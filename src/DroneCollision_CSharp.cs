/*
 * Counts hits from objects tagged bulletProjectile and explodes the drone once the count exceeds
 * health, so with the default of 3 the fourth hit destroys it. Hits from droneBulletProjectile do
 * nothing, and any other collision explodes it at once. Pressing Left Shift while locked is true
 * also destroys it, through a variant that plays no sound. Each explosion spawns the explosion
 * prefab at the drone and destroys that clone after 3 seconds.
 */
using UnityEngine;

public class DroneCollision_CSharp : MonoBehaviour 
{
	public Transform obstacleExplosion;
	public AudioClip explosionAudio;
	
	public int ctr;
	public bool locked;
	public int health = 3;

	// Use this for initialization
	void Start () 
	{
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.LeftShift) && locked)
		{
			explosionSequence1();	
		}
	}
	
	void OnCollisionEnter( Collision collision )
	{
		if( collision.gameObject.tag == "bulletProjectile" )
		{
			ctr += 1;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			if( ctr > health )
			{
				ctr = 0;
				explosionSequence();
			}
		}
		else if( collision.gameObject.tag == "droneBulletProjectile" )
		{
			
		}
		else
			explosionSequence();
	}
	
	void explosionSequence()
	{
		audio.enabled = true;
		// Played at the drone's position, so the sound outlives the drone destroyed just after.
		AudioSource.PlayClipAtPoint(explosionAudio, transform.position, audio.volume);
		
		Transform explotionClone = (Transform)Instantiate(obstacleExplosion, gameObject.transform.position, Quaternion.identity);
		Destroy(gameObject);
		Destroy(explotionClone.gameObject, 3f);
	}

	public void explosionSequence1()
	{
		Transform explotionClone = (Transform)Instantiate(obstacleExplosion, gameObject.transform.position, Quaternion.identity);
		Destroy(gameObject);
		Destroy(explotionClone.gameObject, 3f);
	}

}
