/*
 * Accumulates vertical mouse movement into a clamped angle about the forward axis each frame and
 * stores the resulting rotation in OriginalRotation, without applying it to the transform.
 */
using UnityEngine;

public class MouseLook_CSharp : MonoBehaviour {

	private enum RotationAxis {MouseX = 0, MouseY = 1}
	
	public float sensitivityY = 70f;
	
	public float minimumY = -15f;
	public float maximumY = 10f;
	
	public float RotationY;

	public Quaternion OriginalRotation;
	private Quaternion YQuaternion;
	
	void Awake(){  
	
	}
	

	void Update () {
	
			RotationY += Input.GetAxis("Mouse Y") * sensitivityY * Time.deltaTime;
			RotationY = ClampAngle(RotationY,minimumY,maximumY);
			
			OriginalRotation = YQuaternion = Quaternion.AngleAxis(RotationY, Vector3.forward);
			
			Quaternion roll = Quaternion.AngleAxis(90,Vector3.up);
		
	}
	
	/// <summary>
	/// Wraps by one turn only when the angle is past ±360, then clamps it; with the default -15 to
	/// 10 range, 370 becomes 10 and stays 10.
	/// </summary>
	static float ClampAngle(float Angle, float min, float max){
		if (Angle > 360)
		Angle -= 360;
		if (Angle < -360)
		Angle += 360;
		return Mathf.Clamp (Angle, min, max);
	}
}
