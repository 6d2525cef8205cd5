/*
 * Handles a purge projectile's landing. Hitting the straight bridge collider freezes it and starts
 * both sparks. Hitting the side collider removes it. Any other contact leaves it free to move only
 * along y, with no rotation.
 */
using UnityEngine;

public class PurgeBehaviour_CSharp : MonoBehaviour {

	public Transform sparkRight, sparkLeft;

	// Use this for initialization
	void Start () 
	{
		rigidbody.tag = "TwisterPurge";
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnCollisionEnter(Collision collision) 
	{
		if(collision.collider.name == "Bridge Road Straight Collider")
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll; 
			// Removing the collider stops further collision callbacks, so the sparks are activated
			// a single time.
			Destroy(gameObject.collider);
			sparkLeft.GetComponent<PurgeActivate_CSharp>().Activate();
			sparkRight.GetComponent<PurgeActivate_CSharp>().Activate();
		}
		else if (collision.collider.name == "Bridge Road Straight Side Collider")
		{
			Destroy(gameObject);
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ; 
		}
	}
}
