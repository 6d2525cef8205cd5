using UnityEngine;
public class MA_EnemyOne : MonoBehaviour {
	public GameObject ExplosionParticlePrefab;
	private Transform trans;
	private float speed;
	private float horizSpeed;
	void Awake(){
		useGUILayout = false;
		trans = transform;
		// The step is fixed from the Awake frame's deltaTime, so later movement per second depends
		// on frame rate.
		speed = Random.Range(-3, -8) * Time.deltaTime;
		// The int overload excludes the maximum, so this gives -3 to 2.
		horizSpeed = Random.Range(-3, 3) * Time.deltaTime;
	}
	void OnCollisionEnter(Collision collision)
	{
		// create burst of particles
		Instantiate(ExplosionParticlePrefab, trans.position, Quaternion.identity);
	}
	void Update() {
		Vector3 screenPosition = trans.position;
		screenPosition.x += horizSpeed;
		screenPosition.y += speed;
		trans.position = screenPosition;
		// spin
		trans.Rotate(Vector3.down * 300f * Time.deltaTime);
		// Removed once it falls below y -5.
		if (trans.position.y < -5f) {
			// we missed it
			Destroy(gameObject);
		}
	}
}
