using UnityEngine;
using System.Collections;

/// <summary>
/// Flies a drone out of its outlet to a slot ahead of the bike and keeps pace there; a locked drone is
/// shot down in lock order once the gun fires.
/// Phase 1 leaves the outlet, phase 2 flies to the slot, phase 3 holds the slot.
/// </summary>
public class DroneMovement_CSharp : MonoBehaviour {
	
	// Slot ahead of the bike, before the drone's own offset: low and close enough that a formation
	// spreads out on screen rather than lining up behind its first drone
	public float slotDistance = 30f;
	public float slotHeight = 2f;
	
	// How far the drone rises out of the outlet, and how fast it flies
	public float riseHeight = 10f;
	public float riseSpeed = 20f;
	public float flySpeed = 60f;
	
	private int phase;
	private Vector2 slotOffset;
	private float riseTarget;
	
	private bool bLocked;
	private bool bShot;
	private int lockNumber;
	
	private DroneCollision_CSharp collisionScript;
	private BikeController_CSharp bikeSingleton;
	
	// The tag is set in Awake, so the lock ray can find the drone from its first frame.
	void Awake () {
		gameObject.tag = "Drone";
		collisionScript = GetComponent<DroneCollision_CSharp>();
		phase = 1;
		riseTarget = transform.position.y + riseHeight;
	}
	
	void Start () {
		bikeSingleton = BikeController_CSharp.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		switch (phase) {
		case 1:
			LeaveOutlet();
			break;
		case 2:
			FlyToSlot();
			break;
		case 3:
			transform.position = SlotPosition();
			break;
		}
		
		if (bLocked && !bShot && Lock_CSharp.Instance.Fire()) {
			// Firing at the locked drone closes the drone tutorial, as firing at the ramp closes its own.
			if (LevelManager_CSharp.Instance.IsTutorialPhase() && Tutorials_CSharp.Instance.bShootDrone) {
				Tutorials_CSharp.Instance.StopTutorial();
			}
			bShot = true;
			StartCoroutine(ShootDown());
		}
	}
	
	/// <summary>
	/// The slot is offset.x further along x and offset.y on z; its height follows the bike.
	/// </summary>
	Vector3 SlotPosition() {
		Vector3 bike = bikeSingleton.GetPosition();
		return new Vector3(bike.x + slotDistance + slotOffset.x, bike.y + slotHeight, slotOffset.y);
	}
	
	void LeaveOutlet() {
		Vector3 position = transform.position;
		position.y = Mathf.Min(position.y + riseSpeed * Time.deltaTime, riseTarget);
		transform.position = position;
		
		if (position.y >= riseTarget) {
			phase = 2;
		}
	}
	
	void FlyToSlot() {
		// Flies at its own speed on top of the bike's, so it always catches up with the slot.
		float step = (flySpeed + Mathf.Abs(bikeSingleton.bikeVelocity)) * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, SlotPosition(), step);
		
		if (Vector3.Distance(transform.position, SlotPosition()) < 0.5f) {
			phase = 3;
		}
	}
	
	/// <summary>
	/// Each lock waits 0.3 s per lock number, so drones locked together are shot in lock order.
	/// </summary>
	IEnumerator ShootDown() {
		yield return new WaitForSeconds(lockNumber * 0.3f);
		Lock_CSharp.Instance.Shoot(transform.position);
		collisionScript.explosionSequence1();
	}
	
	public void SetDrone(int index, Vector2 offset) {
		slotOffset = offset;
	}
	
	public int GetPhase() {
		return phase;
	}
	
	public bool IsDroneLocked() {
		return bLocked;
	}
	
	public void LockDrone(bool locked, int number) {
		bLocked = locked;
		lockNumber = number;
		collisionScript.locked = locked;
		
		if (LevelManager_CSharp.Instance.IsTutorialPhase() && Tutorials_CSharp.Instance.bShootDrone) {
			Tutorials_CSharp.Instance.AfterLockTutorial();
		}
	}
}
