/*
 * Spins the object about its local up axis by a fixed 10.5 degrees per frame, so the spin speed
 * depends on the frame rate.
 */
using UnityEngine;

public class PropellerControl_CSharp : MonoBehaviour {
	
	private float propellerSpin;
	
	// Use this for initialization
	void Awake () {
		propellerSpin = 10.5f;
	}
	
	void Start () {
	
	}
	
	void Update () {
		Quaternion spin = Quaternion.AngleAxis(propellerSpin, Vector3.up);
		transform.localRotation = transform.localRotation * spin;
	}
}
