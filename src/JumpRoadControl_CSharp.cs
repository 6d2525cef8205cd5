using UnityEngine;

public class JumpRoadControl_CSharp : MonoBehaviour {
	
	// this holds the JumpStand trigger that is placed to disable and enable the road controller
	public GameObject jumptrigger;
	
	private bool stay = false;
	private Vector3 fallForce;
	
	// Use this for initialization
	void Awake () {	
		// Only vertical movement remains, so the ramp drops straight down when released.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
		
		fallForce = new Vector3(0, -60f, 0);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate(){
		
		// While the trigger is inactive a downward impulse of 60 is added every physics step until
		// the ramp hits a JumpStand.
		if(!jumptrigger.active){
			rigidbody.useGravity = true;
			rigidbody.AddForce(fallForce, ForceMode.Impulse);
		}
	}
	
	// helper for tag checking and for collision
	void OnCollisionEnter(Collision collision){
		
		if(collision.gameObject.tag == "JumpStand"){
			stay = true;
			// Zero force and kinematic stop further pushes from moving the ramp once it has
			// landed.
			fallForce = Vector3.zero;
			rigidbody.isKinematic = true;
		}
	}
}
