using UnityEngine;

public class GUI_rotate : MonoBehaviour {
	
	private float rotationSpeed;
	
	// Use this for initialization
	void Start () {
		rotationSpeed = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed 0.5 degrees per frame, so spin speed follows frame rate; at 60 fps that is 30
		// degrees a second.
		Quaternion rot = Quaternion.AngleAxis(rotationSpeed, Vector3.forward);
		
		transform.rotation *= rot;
	}
}
