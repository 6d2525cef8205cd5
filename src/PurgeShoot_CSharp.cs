/*
 * Aims a purge gun and fires one purge while the parent twister is in stage 1, then stows the gun.
 * Update reads distance and stage from TwisterMovement_CSharp each frame. CheckShoot arms the gun
 * at distance 150 or more when the x velocity exceeds 50. It forces a retract at 75 or less.
 * ActivatePurgeGun rolls the body 90 degrees on z and swings the gun pivot to (-5, 0, 105). Once
 * the gun is within a degree of its target, ShootPurge launches the purge after 1.5 seconds. It
 * then sets bDeActivate, and DeActivatePurgeGun clears that once the gun is back near zero.
 */
using UnityEngine;

public class PurgeShoot_CSharp : MonoBehaviour {
	
	private const float shootDistance = 150f;
	private const float runDistance = 75f;
	private const int nPurges = 1;
	private const float delayTime = 1.5f;
	
	private bool bIsShoot;
	private bool bDeActivate;
	public Rigidbody PurgePrefab;
	
	private Vector3 originalOrientation;
	private Vector3 deltaShootOrientation;
	private Vector3 armRotation;
	private Vector3 gunOrientation;
	private Quaternion purgeOrientation;
	
	private Transform outerArm;
	private Transform gun;
	private Transform barrel;
	public float dist;
	
	private int stage;
	private TwisterMovement_CSharp twisterScript;
	
	private int purgeCount;
	private float speed, purgeSpeed;
	private float delay;
	
	// Use this for initialization
	void Start () 
	{
		originalOrientation = transform.localRotation.eulerAngles;
		deltaShootOrientation = new Vector3(0, 0, 0-90f);
		armRotation = new Vector3(0,0,0);
		gunOrientation = new Vector3(-5f, 0, 105f);
		purgeOrientation = Quaternion.Euler(0, 0, 90f);
		outerArm = transform.FindChild("Arm Krank Outer Pivot").transform;
		gun = outerArm.FindChild("Gun Pivot").transform;
		barrel = gun.FindChild("Barrel").transform;
		twisterScript = transform.parent.gameObject.GetComponent<TwisterMovement_CSharp>();
		bIsShoot = false;
		purgeCount = 0;
		speed = 4f;
		purgeSpeed = 1200f;
		delay = 0f;
		bDeActivate = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		dist = twisterScript.GetDistance();
		stage = twisterScript.GetStage();
		switch (stage)
		{
		case 1:
			CheckShoot();
			if(bIsShoot && !bDeActivate) ActivatePurgeGun ();
			break;
		case 2:
			// Stage 2 keeps the gun retracting every frame while it lasts.
			bDeActivate = true;
			break;
		}
		if(bDeActivate)
		{
			DeActivatePurgeGun();
		}
	}
	
	void CheckShoot()
	{
		if(dist >= shootDistance && twisterScript.GetVelocity().x > 50f)
		{
			bIsShoot = true;
		}
		// While the twister stays within 75, this reset repeats each time a retract finishes.
		if(dist <= runDistance && !bDeActivate) 
		{
			bIsShoot = false;
			bDeActivate = true;
			purgeCount = 0;
			delay = 0f;
		}
	}
	
	void ActivatePurgeGun()
	{
		// t = deltaTime*4 eases toward the target; at 60 fps each frame covers about 7% of the
		// remaining angle, so the target is approached but not reached exactly.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(originalOrientation + deltaShootOrientation), Time.deltaTime*speed);
		gun.localRotation = Quaternion.Slerp(gun.localRotation, Quaternion.Euler(gunOrientation), Time.deltaTime*speed);
		if(gunOrientation.z - gun.localRotation.eulerAngles.z < 1)
		{
			// The delay counts only while the gun is aimed, so the purge leaves 1.5 s after full
			// aim.
			delay += Time.deltaTime;
			ShootPurge();
		}
	}
	
	void DeActivatePurgeGun()
	{
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(originalOrientation), Time.deltaTime*speed);
		gun.localRotation = Quaternion.Slerp(gun.localRotation, Quaternion.Euler(Vector3.zero), Time.deltaTime*speed);
		if(gun.localRotation.eulerAngles.z < 1.0f)
		{
			bDeActivate = false;
		}
	}
	
	void ShootPurge()
	{
		if(delay > delayTime && purgeCount <= nPurges)
		{
			delay = 0f;
			Rigidbody purgeInstance = Instantiate(PurgePrefab, barrel.position, Quaternion.identity) as Rigidbody;
			purgeInstance.useGravity = true;
			purgeInstance.tag = "TwisterPurge";
			// A fixed impulse of 1200 along the barrel's right axis; unlike the grenade gun, the
			// force is not randomized.
			purgeInstance.AddForce(barrel.right * purgeSpeed, ForceMode.Impulse);
			purgeCount++;
			// With nPurges at 1, the first launch already resets the counters and starts the
			// retract.
			if(purgeCount == nPurges)
			{
				bDeActivate = true;
				bIsShoot = false;
				purgeCount = 0;
				delay = 0f;
			}
		}
	}
}
