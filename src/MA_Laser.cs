/*
 * Moves the shot up 10 units per second and removes it above y 7.
 */
using UnityEngine;
public class MA_Laser : MonoBehaviour {

	private Transform trans;
	
	void Awake(){
		useGUILayout = false;
		trans = transform;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Both objects are destroyed only when the hit object's name starts with "Enemy(".
		if (collision.gameObject.name.StartsWith("Enemy(")) {
			Destroy(collision.gameObject);
			Destroy(gameObject);
		}
	}
	
	void Update () {
		float distanceFromScreen = 10f * Time.deltaTime;
		Vector3 screenPosition = trans.position;
		screenPosition.y += distanceFromScreen;
		trans.position = screenPosition;
		if (trans.position.y > 7f) {
			// we missed it
			Destroy(gameObject);
		}
	}
}
