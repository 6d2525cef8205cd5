using UnityEngine;
using System.Collections;

public class RampTrigger_CSharp : MonoBehaviour {

	private bool bLocked;
	private Light[] childLights;
	private float intensity;

	private int lockNumber;

	private Transform bridgeRamp;
	public Transform obstacleExplosion;

	private bool bCheck;

	private LockAnimation_CSharp lockAnimationScript;

	// Use this for initialization
	void Start () 
	{
		// The tag is set in code, so the scene value is overwritten.
		gameObject.tag = "rampTrigger";
		bLocked = false;
		intensity = 0f;
		bridgeRamp = transform.FindChild("Bridge Bike Ramp 1").transform;
		lockAnimationScript = transform.FindChild("LockShowObject").transform.GetComponent<LockAnimation_CSharp>();
		bridgeRamp.rigidbody.isKinematic = true;
		bridgeRamp.rigidbody.useGravity = false;
		bridgeRamp.rigidbody.tag = "BikeRamp";
		bCheck = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Fire is polled every frame, so while locked each firing frame starts another DetachRamp;
		// the ramp and object are removed when the first one finishes.
		if(Lock_CSharp.Instance.Fire() && bLocked)
		{
			if(LevelManager_CSharp.Instance.IsTutorialPhase() && Tutorials_CSharp.Instance.bRamp)
			{
				Tutorials_CSharp.Instance.StopTutorial();
			}
			StartCoroutine(DetachRamp());
		}
		if(bLocked)
		{
			
			if(LevelManager_CSharp.Instance.IsTutorialPhase() && Tutorials_CSharp.Instance.bRamp)
			{
				Tutorials_CSharp.Instance.AfterRampLockTutorial();
			}
			lockAnimationScript.IsLocked(bLocked);
		}
		// The trigger is removed once the bike is within 5 units of it on x, so a ramp not yet
		// fired stays attached; its danger warning goes with it.
		if(BikeController_CSharp.Instance.bikePosition.x+5f > transform.position.x)
		{
			if(LevelManager_CSharp.Instance.IsTutorialPhase())
			{
				Tutorials_CSharp.Instance.StopTutorial();
			}
			GUITex_CSharp.Instance.Danger(false);
			Destroy(gameObject);
		}
		if(bCheck) CheckForBike();
	}

	void CheckForBike()
	{
		float distance = gameObject.transform.position.x-BikeController_CSharp.Instance.bikePosition.x;
		// Danger shows while the bike is 0 to 600 units before the trigger; Update clears it when
		// it removes the trigger, before the bike is 100 units past.
		if(distance > 0 && distance < 600f) GUITex_CSharp.Instance.Danger(true);
		else if(distance < -100)
		{
			GUITex_CSharp.Instance.Danger(false);
			bCheck = false;
		}
	}
	
	IEnumerator DetachRamp()
	{
		// Each lock waits 0.3 s per lock number, so ramps locked together are blown in sequence,
		// for example lock 3 after 0.9 s.
		float delayTime = lockNumber*0.3f;
		GUITex_CSharp.Instance.Danger(false);
		bCheck = false;
		yield return new WaitForSeconds(delayTime);
		Lock_CSharp.Instance.Shoot(transform.position);

		bridgeRamp.rigidbody.isKinematic = false;
		bridgeRamp.rigidbody.useGravity = true;
		bridgeRamp.rigidbody.AddForce(new Vector3(0f,-35f,0f),ForceMode.Impulse);
		// Unparenting lets the ramp fall freely, and it survives when this object is destroyed.
		bridgeRamp.parent = null;
		Transform obstacleExplode = Instantiate(obstacleExplosion, transform.position, Quaternion.identity) as Transform;
		Destroy(gameObject);
		Destroy(obstacleExplode.gameObject, 3f);
	}

	public void LockRamp(bool dLock, int dLockNumber)
	{
		// During the tutorial a lock only counts in the ramp step; any other time it always
		// applies.
		if(LevelManager_CSharp.Instance.IsTutorialPhase())
		{
			if(Tutorials_CSharp.Instance.bRamp)
			{
				bLocked = dLock;
				lockNumber = dLockNumber;
			}
		}
		else
		{
			bLocked = dLock;
			lockNumber = dLockNumber;
		}
	}

	public bool IsRampLocked()
	{
		return bLocked;
	}
}
