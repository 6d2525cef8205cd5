using UnityEngine;

/// <summary>
/// Spawns a smoke emitter at every contact point on every physics step of a collision.
/// </summary>
public class AcceltronParticles_CSharp : MonoBehaviour 
{
	public ParticleEmitter accSmokePrefab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionStay(Collision collision) 
	{
		foreach (ContactPoint contact in collision.contacts) 
		{
			Instantiate(accSmokePrefab, contact.point, Quaternion.identity);
		}
	}	
}
