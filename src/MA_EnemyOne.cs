using UnityEngine;
public class MA_EnemyOne : MonoBehaviour {
	public GameObject ExplosionParticlePrefab;
	private Transform trans;
	private float speed;
	private float horizSpeed;
	void Awake(){
		useGUILayout = false;
		trans = transform;
		// Speeds are per second; Update scales them by each frame's deltaTime.
		speed = Random.Range(-3, -8);
		// The int overload excludes the maximum, so this gives -3 to 2.
		horizSpeed = Random.Range(-3, 3);
	}
	void OnCollisionEnter(Collision collision)
	{
		// create burst of particles
		Instantiate(ExplosionParticlePrefab, trans.position, Quaternion.identity);
	}
	void Update() {
		Vector3 screenPosition = trans.position;
		screenPosition.x += horizSpeed * Time.deltaTime;
		screenPosition.y += speed * Time.deltaTime;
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
