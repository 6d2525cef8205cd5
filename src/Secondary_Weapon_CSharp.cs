/*
 * Drives one holster rocket launcher through a load, fire and retract cycle. While bActivate is
 * set, Update starts a fresh ActivateWeapon coroutine every frame, and each coroutine advances the
 * motion by one lerp step. Loading slides the holster out on x and opens the cover, then extends
 * the barrel; past 2.7 the barrel spawns a rocket and clears bLoad. After that, each coroutine
 * waits 0.3 s before taking a retract step. The barrel comes back first, then the holster and
 * cover, and near rest the cycle resets bLoad and bActivate.
 */
using UnityEngine;
using System.Collections;

public class Secondary_Weapon_CSharp : MonoBehaviour {

	public bool bActivate;
	private bool bLoad;
	private bool bRetract;
	private Transform launcherBarrel;

	private float weaponXReachPoint, barrelXReachPoint, weaponXRestPoint, barrelXRestPoint;
	
	private Transform rocketLauncherCover;
	private Quaternion targetCoverAngle, atRestCoverAngle;
	private float timer;
	public Rigidbody rocket;
	private Quaternion rocketAngle = Quaternion.Euler(0,90,0);

	// Use this for initialization
	void Start () 
	{
		bActivate = false;
		bLoad = true;
		bRetract = false;
		launcherBarrel = transform.FindChild("Launcher");
		barrelXRestPoint = launcherBarrel.localPosition.x;
		weaponXRestPoint = transform.localPosition.x;
		// The object's name picks the side. The right holster moves to -2 with its cover at 270
		// degrees, the left to +2 at 90; the Mathf.Abs checks below serve both sides.
		if(gameObject.name == "Right Holster")
		{
			rocketLauncherCover = transform.parent.transform.FindChild("Right RL Cover");
			targetCoverAngle.eulerAngles = new Vector3(0, 0, 270);
			weaponXReachPoint = -2.0f;
			barrelXReachPoint = 2.8f;

		}
		else
		{
			rocketLauncherCover = transform.parent.transform.FindChild("Left RL Cover");
			targetCoverAngle.eulerAngles = new Vector3 (0, 0, 90);
			weaponXReachPoint = 2.0f;
			barrelXReachPoint = 2.8f;
		}
		atRestCoverAngle = rocketLauncherCover.localRotation;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (bActivate) StartCoroutine(ActivateWeapon());
		// The coroutine started above runs its load step at once, so that step uses the value set
		// on the previous frame. At 60 fps t is 0.2, so each step covers 20% of the remaining gap.
		timer = Time.deltaTime*12;
		// Each frame the holster's world rotation is replaced by a z roll of the parent's local x
		// angle plus one degree.
		Quaternion defectAngle = Quaternion.Euler(0,0,transform.parent.localRotation.eulerAngles.x+1.0f);
		Vector3 defectiveAngle = defectAngle.eulerAngles;
		defectAngle = Quaternion.Euler(defectiveAngle);
		transform.rotation = defectAngle;
	}
	
	IEnumerator ActivateWeapon()
	{
		if (bLoad == true) 
		{
			Vector3 position = transform.localPosition;
			position.x = Mathf.Lerp (position.x, weaponXReachPoint, timer);
			rocketLauncherCover.localRotation = Quaternion.Slerp(rocketLauncherCover.localRotation, targetCoverAngle, timer);
			bRetract = false;
			transform.localPosition = position;
			// Starting at 0 with t = 0.2, the holster passes 1.9 after 14 steps, because 0.8^14 is
			// about 0.044.
			if (Mathf.Abs (transform.localPosition.x) > 1.9f) 
			{
				Vector3 launcherPosition = launcherBarrel.localPosition;
				launcherPosition.x = Mathf.Lerp (launcherPosition.x, barrelXReachPoint, timer);
				launcherBarrel.localPosition = launcherPosition;
				// The threshold sits just under the 2.8 target because the lerp approaches it
				// without reaching it exactly.
				if(launcherBarrel.localPosition.x > 2.7f)
				{
					launcherPosition.x = weaponXReachPoint;
					position.x = barrelXReachPoint;
					bLoad = false;
					Rigidbody rocketClone = Instantiate(rocket, launcherBarrel.position, rocketAngle) as Rigidbody;
					rocketClone.AddForce(transform.right*80000f);
					rocketClone.gameObject.tag = "rocketProjectile";
					// Each rocket clone is removed 3 seconds after launch.
					Destroy(rocketClone.gameObject, 3);
				}
			}
		} 
		else 
		{
			// Since a coroutine starts every frame, these delayed retract steps overlap, each one
			// firing 0.3 s after its own start.
			yield return new WaitForSeconds(0.3f);
			bRetract = true;
		}
		if(bRetract)
		{
			Vector3 launcherPosition = launcherBarrel.localPosition;
			launcherPosition.x = Mathf.Lerp(launcherPosition.x, barrelXRestPoint, timer);
			bRetract = false;
			launcherBarrel.localPosition = launcherPosition;
			// The holster and cover start returning only once the barrel is mostly retracted.
			if(launcherBarrel.localPosition.x < 1.0f)
			{
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, weaponXRestPoint, timer);
				rocketLauncherCover.localRotation = Quaternion.Slerp(rocketLauncherCover.localRotation, atRestCoverAngle, timer);
				transform.localPosition = position;
				// The cycle ends here, once the holster is back near rest, which clears bActivate
				// so FireWeapon can trigger the next shot.
				if(Mathf.Abs(transform.localPosition.x) < 0.6f)
				{
					launcherPosition.x = barrelXRestPoint;
					position.x = weaponXRestPoint;
					bLoad = true;
					bActivate = false;
				}
			}
		}
	}
	
	void FireWeapon()
	{
		if (bActivate == false)
			bActivate = true;
	}
}
