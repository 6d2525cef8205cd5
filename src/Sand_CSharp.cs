/*
 * Slows the bike while it is inside this trigger and plays a looping acid clip. On entry it
 * records the bike's velocity and turns the audio on, silent if the FX volume is zero. While the
 * bike stays inside, its velocity is pinned to that recorded value times a factor; the first set
 * flag picks the factor. Leaving the trigger turns the audio off.
 */
using UnityEngine;

public class Sand_CSharp : MonoBehaviour {
	
	public bool bIsSand;
	public bool bIsShock;
	public bool bIsBio;
	public bool bIsOil;
	
	private float sandSlipFactor;
	private Vector3 bikeVelocity;
	
	private BikeController_CSharp bikeSingleton;
	
	// Use this for initialization
	void Start () 
	{
		gameObject.AddComponent<AudioSource>();
		audio.loop = true;
		audio.playOnAwake = true;
		audio.volume = 5;
		audio.maxDistance = 100.0f;
		audio.spread = 0f;
		audio.minDistance = 15.0f;
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.dopplerLevel = 0f;
		// The source stays disabled until the bike enters, so the loop is heard only inside the
		// zone.
		audio.enabled = false;
		audio.clip = AudioHolder_CSharp.Instance.acid;
		bikeSingleton = BikeController_CSharp.Instance;
		sandSlipFactor = 1.35f;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.attachedRigidbody.CompareTag("bike"))
		{
			bikeVelocity = bikeSingleton.GetVelocity();
			if(AudioHolder_CSharp.Instance.GetFXVolume() == 0f) audio.volume = 0f;
			if(AudioHolder_CSharp.Instance.GetFXVolume() > 0f) audio.volume = 5f;
			audio.enabled = true;
		}
	}
	
	void OnTriggerStay(Collider hit)
	{
		if(hit.attachedRigidbody.CompareTag("bike"))
		{
			// The factor applies to the entry velocity, not the current one, so it does not
			// compound. Entering at (20,0,0) with bIsSand holds the bike at (14,0,0) for as long
			// as it stays inside.
			if(bIsSand) bikeSingleton.SetVelocity(bikeVelocity*0.7f);
			else if (bIsShock) bikeSingleton.SetVelocity(bikeVelocity*0.6f);
			else if (bIsBio) bikeSingleton.SetVelocity(bikeVelocity*0.5f);
			else if (bIsOil) bikeSingleton.SetVelocity(bikeVelocity*0.4f);
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.attachedRigidbody.CompareTag("bike"))
		{
			audio.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckBehaviour();
	}
	
	void CheckBehaviour()
	{
	}
}
