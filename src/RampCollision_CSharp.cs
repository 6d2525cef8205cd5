/*
 * Strips every MeshCollider at Start. On any later collision it freezes the rigidbody as
 * kinematic, and on the first collision only it adds one MeshCollider back.
 */
using UnityEngine;

public class RampCollision_CSharp : MonoBehaviour {

	private bool bRunOnce;
	private MeshCollider [] components;

	// Use this for initialization
	void Start () 
	{
		bRunOnce = true;
		components = GetComponents<MeshCollider>();
		foreach(MeshCollider collider in components)
		{
			Destroy(collider);
		}
	}

	void OnCollisionEnter()
	{
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll; 
		// The flag keeps repeated collisions from stacking further MeshColliders.
		if(bRunOnce)
		{
			gameObject.AddComponent<MeshCollider>();
			bRunOnce = false;
		}
	}
}
