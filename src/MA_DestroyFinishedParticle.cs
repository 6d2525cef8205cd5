/*
 * Destroys its own GameObject once the attached ParticleSystem has no live particles.
 */
using UnityEngine;

public class MA_DestroyFinishedParticle : MonoBehaviour
{
	private ParticleSystem particles;
	
	void Awake()
	{
		useGUILayout = false;
		particles = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if (!particles.IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
