using UnityEngine;

public class HangingBox_CSharp : MonoBehaviour {

	private float rotation;
	
	// use this for initialization
	void Start(){
		rotation = 10f;
	}
	
	// Update is called once per framre
	void Update () {
		AmbientAnimation();
	}
	
	// swing back and forth around the x axis
	private void AmbientAnimation(){
		// Swings from +5 to -5 degrees about x; PingPong sweeps 0 to 10 and rotation/2 centres it.
		Vector3 euler = new Vector3(rotation/2 - Mathf.PingPong(Time.time * 3, rotation), 0, 0);
		transform.rotation = Quaternion.Euler(euler);
	}
}
