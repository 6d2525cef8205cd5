using UnityEngine;

/// <summary>
/// Trigger that stops the camera following and drives the bike's health to zero.
/// </summary>
public class StopCameraFollow_CSharp : MonoBehaviour {
	//STOP THE CAMERA FROM FOLLOWING THE BIKE AND KILL THE BIKER
	
	private CameraScroll_CSharp cameraScript;
	
	// Use this for initialization
	void Start () {
		cameraScript = CameraScroll_CSharp.Instance;
	}
	
	//TRIGGER SEQUENCE
	void OnTriggerEnter (Collider hit)
	{
		if(hit.attachedRigidbody.CompareTag("bike")){
			cameraScript.SetTarget(null);
			BikeController_CSharp.Instance.SetHealth(0);

		}
	}
}
