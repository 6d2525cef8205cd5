/*
 * Slides a spark along z at speed units per second once Activate is called, stopping when it
 * touches the bridge side collider. Only the object named "Spark Right" then stretches its
 * PurgeScalePivot child to shockScale, which opens the shock beam.
 */
using UnityEngine;

public class PurgeActivate_CSharp : MonoBehaviour {

	private bool bInit;
	private bool bPurge;
	private Transform shock;
	public float speed;

	private Vector3 shockScale;
	private Vector3 moveSpeed;

	// Use this for initialization
	void Start () 
	{
		bInit = false;
		if(gameObject.name == "Spark Right")
		{
			bPurge = true;
			shock = transform.FindChild("PurgeScalePivot").transform;
		}
		shockScale = new Vector3(0.25f,0.25f,-20.7f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bInit)
		{
			moveSpeed = new Vector3(0f,0f,speed*Time.deltaTime);
			ActivateSparks();
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.name == "Bridge Road Straight Side Collider")
		{
			// The check happens before bInit is cleared, so the beam opens only on an active
			// spark's first contact with the side.
			if(bInit && bPurge) ActivateShockBeam();
			bInit = false;
		}
	}

	public void Activate()
	{
		bInit = true;
	}

	void ActivateSparks()
	{
		transform.position += moveSpeed;
	}
 
	void ActivateShockBeam()
	{
		shock.localScale = shockScale;
	}
}
