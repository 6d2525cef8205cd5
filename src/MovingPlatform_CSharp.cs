/*
 * Sets up and drives a platform that swings sideways along its local x axis. Awake attaches a halo
 * child, a kinematic rigidbody, a looping platform sound and a caution sign placed under the
 * platform's parent, and records the starting x. Each frame the platform follows a sine around
 * that start. Until the bike has passed, it also raises or clears the danger warning.
 */
using UnityEngine;

public class MovingPlatform_CSharp : MonoBehaviour {
	
	private float minimum;
	private float length;
	
	private float x;
	
	private GameObject haloForMP;
	private GameObject caution;
	
	private bool bCheck;
	
	void Awake(){
		haloForMP = Resources.Load ("Moving Platform halo") as GameObject;
		GameObject tempMP = GameObject.Instantiate(haloForMP, Vector3.zero, Quaternion.identity) as GameObject;
		tempMP.transform.parent = gameObject.transform;
		tempMP.transform.localPosition = new Vector3(60f, 15f, 0f);
		
		// minimum is the centre of the swing, not its lower end: the sine moves x between minimum
		// - 99 and minimum + 99.
		minimum = transform.localPosition.x;
		
		gameObject.AddComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		
		gameObject.AddComponent<AudioSource>();
		audio.loop = true;
		audio.playOnAwake = true;
		audio.volume = 0.4f;
		audio.clip = AudioHolder_CSharp.Instance.mplatform;
		audio.Play();
		audio.maxDistance = 100f;
		audio.spread = 126;
		audio.minDistance = 20f;
		audio.dopplerLevel = 0;
		
		transform.localScale = new Vector3(1.8f, 1f, 1f);
		
		caution = Resources.Load("Moving Platform Caution") as GameObject;
		GameObject tempCaution = Instantiate(caution, Vector3.zero, Quaternion.Euler(-84f, -5f, 0f)) as GameObject;
		tempCaution.transform.parent = gameObject.transform.parent;
		tempCaution.transform.localPosition = new Vector3(-13f, 45f, 20f);
		
		bCheck = true;
	}
	
	// Use this for initialization
	void Start () {
		length = 99f;
		x = 0f;
	}
	
	void CheckForBike(){
		// Distance is measured from the grandparent's x. While the object is between 0 and 600
		// ahead of the bike the warning is on; once the bike is more than 350 past it, the warning
		// is cleared and the check stops for good.
		float distance = gameObject.transform.parent.parent.position.x - BikeController_CSharp.Instance.bikePosition.x;
		
		if(distance > 0f && distance < 600f){
			GUITex_CSharp.Instance.Danger(true);
		}
		else if(distance < -350f){
			GUITex_CSharp.Instance.Danger(false);
			bCheck = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bCheck)
			CheckForBike();
		
		PlatformMove();
	}
	
	void PlatformMove(){
		// x advances by 0.5 per second, so one full swing takes 2π / 0.5, about 12.6 seconds.
		x += Time.deltaTime * 0.5f;
		
		float z = minimum + length * Mathf.Sin(x);
		
		Vector3 tempPos = transform.localPosition;
		tempPos.x = z;
		
		transform.localPosition = tempPos;
		
		// Mutes the platform sound while the effects volume is 0 and restores 0.4 for any positive
		// volume.
		if(AudioHolder_CSharp.Instance.GetFXVolume() == 0f){
			audio.volume = 0f;
		}
		if(AudioHolder_CSharp.Instance.GetFXVolume() > 0f){
			audio.volume = 0.4f;
		}

	}
	
	void OnCollisionStay(){
	}
}
