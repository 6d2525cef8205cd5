/*
 * Aims a grenade gun and lobs grenades while the twister it belongs to is in stage 1, then stows
 * the gun. Each frame, Update reads distance and stage from the parent's TwisterMovement_CSharp.
 * CheckShoot arms the gun when the distance reaches 100 and the twister's x velocity is at most
 * 10. It forces a retract once the distance drops to 75. ActivateGrenadeGun turns the body, then
 * the outer arm, then the gun pivot, and only starts the shot timer once each is within a degree
 * of its target. ShootGrenade fires grenades half a second apart until two are out, then sets
 * bDeActivate, which DeActivateGrenadeGun clears once the gun is back near zero.
 */
using UnityEngine;

public class GrenadeShoot_CSharp : MonoBehaviour {

	private const float shootDistance = 100f;
	private const float runDistance = 75f;
	private const int nGrenades = 2;
	private const float delayTime = 0.5f;

	private bool bIsShoot;
	private bool bDeActivate;
	public Rigidbody GrenadePrefab;

	private Vector3 originalOrientation;
	private Vector3 armRotation;
	private Vector3 deltaShootOrientation;
	private Vector3 gunOrientation;
	private Quaternion grenadeOrientation;

	private Transform outerArm;
	private Transform gun;
	private Transform barrel;
	public float dist;

	private int stage;
	private TwisterMovement_CSharp twisterScript;

	private int grenadeCount;
	private float speed, grenadeSpeed;
	private float delay;

	private BikeController_CSharp bikeSingleton;

	// Use this for initialization
	void Start () {
		// Captured once as the rest pose; both the aiming target (rest minus 30 degrees on y) and
		// the retract target derive from it.
		originalOrientation = transform.localRotation.eulerAngles;
		deltaShootOrientation = new Vector3(0, 30f, 0);
		gunOrientation = new Vector3(-20f, 0, 30f);
		grenadeOrientation = Quaternion.Euler(0, 0, 90f);
		outerArm = transform.FindChild("Arm Krank Outer Pivot").transform;
		gun = outerArm.FindChild("Gun Pivot").transform;
		barrel = gun.FindChild("Barrel").transform;
		twisterScript = transform.parent.gameObject.GetComponent<TwisterMovement_CSharp>();
		bIsShoot = false;
		grenadeCount = 0;
		speed = 4f;
		// Only a placeholder: ShootGrenade replaces it with a random value before every launch.
		grenadeSpeed = 225f;
		delay = 0f;
		bDeActivate = false;
		bikeSingleton = BikeController_CSharp.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		dist = twisterScript.GetDistance();
		stage = twisterScript.GetStage();
		switch (stage)
		{
		case 1:
			CheckShoot();
			// bDeActivate blocks aiming, so a retract in progress always finishes before the gun
			// can swing out again.
			if(bIsShoot && !bDeActivate) ActivateGrenadeGun ();
			break;
		case 2:
			// Stage 2 keeps the flag set every frame, so the gun keeps retracting for as long as
			// that stage lasts.
			bDeActivate = true;
			break;
		}
		if(bDeActivate)
		{
			DeActivateGrenadeGun();
		}
	}

	void CheckShoot()
	{
		if(dist >= shootDistance && twisterScript.GetVelocity().x <= 10f) 
		{
			bIsShoot = true;
		}
		// While the twister stays within 75, this reset runs again each time a retract completes
		// and clears the flag.
		if(dist <= runDistance && !bDeActivate) 
		{
			bIsShoot = false;
			bDeActivate = true;
			grenadeCount = 0;
			delay = 0f;
		}
	}

	void ActivateGrenadeGun()
	{
		// Slerp with t = deltaTime*4 eases toward the target; at 60 fps t is about 0.067, so each
		// frame covers roughly 7% of the remaining angle and never lands exactly, hence the
		// 1-degree checks below.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(originalOrientation - deltaShootOrientation), Time.deltaTime*speed);
		outerArm.localRotation = Quaternion.Slerp(outerArm.localRotation, Quaternion.Euler(deltaShootOrientation), Time.deltaTime*speed);
		if(deltaShootOrientation.y - outerArm.localRotation.eulerAngles.y < 1.0f)
		{
			gun.localRotation = Quaternion.Slerp(gun.localRotation, Quaternion.Euler(gunOrientation), Time.deltaTime*speed);
			if(gunOrientation.z - gun.localRotation.eulerAngles.z < 1.0f)
			{
				// Time only accumulates while the gun is aimed, so the half-second spacing counts
				// from full aim, not from activation.
				delay += Time.deltaTime;
				ShootGrenade();
			}
		}
	}

	void DeActivateGrenadeGun()
	{
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(originalOrientation), Time.deltaTime*speed);
		outerArm.localRotation = Quaternion.Slerp(outerArm.localRotation, Quaternion.Euler(Vector3.zero), Time.deltaTime*speed);
		gun.localRotation = Quaternion.Slerp(gun.localRotation, Quaternion.Euler(Vector3.zero), Time.deltaTime*speed);
		if(gun.localRotation.eulerAngles.z < 1.0f)
		{
			bDeActivate = false;
		}
	}

	void ShootGrenade()
	{
		if(delay > delayTime && grenadeCount <= nGrenades)
		{
			delay = 0f;
			// The impulse magnitude is drawn from 500 to 635, so each grenade takes a slightly
			// different arc.
			grenadeSpeed = Random.Range(500f,635f);
			Rigidbody grenadeInstance = Instantiate(GrenadePrefab, barrel.position, grenadeOrientation) as Rigidbody;
			grenadeInstance.useGravity = true;
			grenadeInstance.tag = "TwisterGrenade";
			grenadeInstance.AddForce(barrel.right * grenadeSpeed, ForceMode.Impulse);
			grenadeCount++;
			// After the second grenade the counters reset and the gun retracts; it re-arms only
			// when CheckShoot's conditions hold again.
			if(grenadeCount == nGrenades)
			{
				bDeActivate = true;
				bIsShoot = false;
				grenadeCount = 0;
				delay = 0f;
			}
		}
	}
}
