/*
 * Keeps a wheel mesh on its WheelCollider each frame, spinning it and copying the collider's steer
 * angle. A ray from the collider center, running down the collider's up axis for suspension plus
 * radius, looks for ground. On a hit the mesh sits one radius above the ground; otherwise it hangs
 * at full suspension extension.
 */
using UnityEngine;

public class TwisterWheelAllignment_CSharp : MonoBehaviour {

	public WheelCollider CorrespondingCollider;
	public float RotationValue;
	
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		RaycastHit TireSpace;
		
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		if ( Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out TireSpace, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) ) {
			transform.position = TireSpace.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
			
		} 
		else {
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
			
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		// rpm * 6 converts revolutions per minute to degrees per second (360/60), so 100 rpm adds
		// 600 degrees each second.
		RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
		
		WheelHit wheelHit;
		CorrespondingCollider.GetGroundHit(out wheelHit);
	}	
}
