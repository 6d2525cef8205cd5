/*
 * When a rigidbody tagged "bike" enters, this starts the child WallCollision_CSharp and plays an
 * audio cue. It then removes its own collider so entry fires once, and it destroys the object once
 * the child's bdestroy turns true.
 */
using UnityEngine;

public class WallObstacle_CSharp : MonoBehaviour {

	
	bool initiate;
	WallCollision_CSharp wallScript;
	float damp;
	
	// Use this for initialization
	void Awake () 
	{
		
		wallScript = transform.GetComponentInChildren<WallCollision_CSharp>();
		damp = 0.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( wallScript.bdestroy )
			Destroy( gameObject );
		
	}
	
	void OnTriggerEnter( Collider hit )
	{
		if( hit.attachedRigidbody.tag == "bike" ) 
		{
			wallScript.Initiate();
			AudioHolder_CSharp.Instance.WallTrigger( gameObject.transform.position );
			Destroy( gameObject.collider );
		}
	}
}
