/*
 * Positions a wheel mesh from its WheelCollider each frame and rolls it about its x axis. A ray
 * down the collider's up axis, reaching suspension plus radius, puts the mesh one radius above a
 * hit point, or at full suspension extension when nothing is hit.
 */
using UnityEngine;

public class WheelAllignment_CSharp : MonoBehaviour {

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
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, 0, 0);
		// Multiplying rpm by 6 gives degrees per second, so 50 rpm turns the mesh 300 degrees each
		// second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
		WheelHit wheelHit;
		CorrespondingCollider.GetGroundHit(out wheelHit);
	}	
}
