using UnityEngine;

/// <summary>
/// Animates the speed buster in stages: base pivot swings, rotor pivot and base turn, tube extends,
/// rotor scales up, then the rotor spins each frame. Each stage flag hands off to the next once its
/// angle or distance is within tolerance.
/// </summary>
public class SpeedBuster_CSharp : MonoBehaviour
{
	// bool variables
	private bool bBaseRotorRotate;							// Rotate base rotor pivot
	private bool bSpeedBusterRotate;							// Rotate speed buster
	private bool bExtend;									// Extend the flexible metal tube
	private bool bRotor;										// Scale up the rotor
	private bool bActivate;									// enables accletron rotate
	private bool bDeActivate;									// disenables speed buster rotate
	/// <summary>
	/// True once the rotor has reached full scale; Update spins the rotor only while it is set, and
	/// BusterActivated reports it.
	/// </summary>
	private bool bTarget = false;									// rotor is fully out and spinning
	/// <summary>
	/// Set once the rear wheel has passed the parent's x; the rotor scale-up stage waits on it, so
	/// activation stalls after the extension until the bike is ahead.
	/// </summary>
	private bool bAlligned;
	
	// Transform refernces for modification
	private Transform speedBusterPivot;						// Pivot point of speed buster minus flare
	private Transform rotorPivot;							// Pivot point of rotor
	private Transform extensionPivot;						// Pivot point of the flexible metal tube
	private Transform rotor;								// Our rotor!
	
	// Quaternion variabels for ORIENTATION!
	private Quaternion sBPOrientation;						// Current rotation of Speed Buster Base
	private Quaternion rPOrientation;						// Current rotation ot the rotorPivot
	private Quaternion baseRPOrientation;					// Current rotation of the base rotor pivot
	
	private Quaternion sBPtargetOrientation;				// Final rotation of Speed Buster Base
	private Quaternion rPtargetOrientation;					// Final rotation of the rotorPvit
	private Quaternion baseRPtargetOrientation;			// Final rotation of base rotor pivot
	
	// Vector targets for the extended tube and rotor scale
	private Vector3 extensionTargetPoint;
	/// <summary>
	/// Full-size rotor scale while activating; DeActivateAcceltron sets the small retract scale,
	/// so DeActivateSpeedBuster shrinks toward it.
	/// </summary>
	private Vector3 rotorScaleTarget = new Vector3(0.58f, 0.58f, 0.02f);
	
	// Our player's back wheel
	private Transform bikeWheel;

	private float moveStep;									// Speed multiplied by delta time!
	private float speed = 6.0f;								// Just a speed factor to control how our speed buster moves during animation
	
	// Use this for initialization
	void Awake()
	{
		// Start Values Initialization!
		bBaseRotorRotate = false;
		// The sequence starts at the speed buster rotation stage, so a fresh activation always
		// begins with that swing.
		bSpeedBusterRotate = true;
		bExtend = false;
		bActivate = false;
		bDeActivate = false;
		bTarget = false;
		bAlligned = false;
		
		// We keep reassigning the value of this pivot in case this game object is instantiated and destroyed!
		speedBusterPivot = transform.FindChild("Speed Buster Pivot").transform;
		rotorPivot = speedBusterPivot.FindChild("Rotor Pivot").transform;
		extensionPivot = rotorPivot.FindChild("Rotor Holder/Rotor Barrel/Rotor Extension").transform;
		rotor = extensionPivot.FindChild("Rotor").transform;
		
		// Assigning the wheel of our player
		bikeWheel = GameObject.Find("WarBike 18082013/Wheels/Rear Wheel").transform;
		
		// Starting orientation value quaternions set!
		this.transform.localRotation = Quaternion.Euler (350.0f, 0.0f, 0.0f);
		speedBusterPivot.localRotation = Quaternion.Euler (40.0f, 0.0f, 0.0f);
		rotorPivot.localRotation = Quaternion.Euler (75.0f, 0.0f, 0.0f);
		
		// Final rotation that we want the speed buster to turn towards
		sBPtargetOrientation = Quaternion.Euler ( new Vector3(3.0f, 0.0f, 0.0f));
		
		// Final rotation that we want our rotors to turn towards
		rPtargetOrientation = Quaternion.Euler ( new Vector3(-65.0f, 0.0f, 0.0f));
		
		// Final rotation of base rotor pivot so that it comes infront to the acceltron and rotates the acceltron a bit
		baseRPtargetOrientation = Quaternion.Euler (new Vector3(57.0f, 0.0f, 0.0f));

		// Only the instance under a parent named "Turret 2" gets a looping sound, added disabled
		// and turned on when the rotor starts spinning.
		if(transform.parent.name == "Turret 2")
		{
			gameObject.AddComponent<AudioSource>();
			audio.loop = true;
			audio.playOnAwake = true;
			audio.volume = 0.3f;
			audio.clip = AudioHolder_CSharp.Instance.busters;
			audio.maxDistance = 800;
			audio.spread = 0;
			audio.minDistance = 15;
			audio.dopplerLevel = 0;
			audio.enabled = false;
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Activation takes priority; DeActivateAcceltron clears bActivate so retraction can run.
		if(bActivate)
		{
			// State Machine's state(only here so as to manage the animation, state 0),
			// when ignition is pressed, this is called to bring the component into action!
			ActivateSpeedBuster();
		}
		else if(bDeActivate)
		{
			DeActivateSpeedBuster();
		}
		
		
		if(bTarget)
		{
			// Spin rate is 300 degrees per unit of moveStep; at speed 6 that is 1800 degrees per
			// second.
			rotor.localRotation *= Quaternion.Euler(new Vector3 (0.0f, 0.0f, moveStep*300.0f));
		}
		
		
		// Computed after use, so each frame uses the previous frame's delta; the first frame uses
		// zero.
		moveStep = speed * Time.deltaTime;
	}


	public void ActivateAcceltron()
	{
		bActivate = true;
		rotorScaleTarget = new Vector3(0.58f, 0.58f, 0.02f);
	}
	public void DeActivateAcceltron()
	{
		bActivate = false;
		bDeActivate = true;
		rotorScaleTarget = new Vector3(0.1f, 0.1f, 0.02f);
	}
	public bool BusterActivated()
	{
		return bTarget;
	}
	void ActivateSpeedBuster ()
	{
		// Snaps the parent forward to the wheel's x only when the wheel is ahead, never pulling it
		// back.
		if (bikeWheel.position.x > transform.parent.position.x)
		{
			bAlligned = true;
			transform.parent.position = new Vector3(bikeWheel.position.x, transform.parent.position.y, transform.parent.position.z);
			
		}
		
		if (bSpeedBusterRotate)
		{
			// Change the speed buster base's rotation towards the direction of the accletron
			// Accomplished with a lerp function on quaternions!
			
			sBPOrientation = speedBusterPivot.localRotation;
			// Slerp toward the target by a fraction of 2*moveStep each frame, an easing approach
			// that slows near the end, so completion relies on the 0.1 degree tolerance and a
			// final snap.
			speedBusterPivot.localRotation = Quaternion.Slerp (sBPOrientation, sBPtargetOrientation, moveStep * 2);
				
			// Compares Euler x values, which wrap to 0..360; the 3 degree target keeps this
			// comparison away from the wrap point.
			if (Mathf.Abs (speedBusterPivot.localRotation.eulerAngles.x - sBPtargetOrientation.eulerAngles.x) < 0.1f)
			{
				bSpeedBusterRotate = false;
				bBaseRotorRotate = true;
				
				// Snap the speed buster to its final rotation
				speedBusterPivot.localRotation = sBPtargetOrientation;
			}
		}
		else if (bBaseRotorRotate)
		{
			// Change rotation of base rotor pivot quaternion
			baseRPOrientation = this.transform.localRotation;
			
			this.transform.localRotation = Quaternion.Slerp (baseRPOrientation, baseRPtargetOrientation, moveStep);
			
			// Change rotation of rotor pivpt quaternions
			rPOrientation = rotorPivot.localRotation;
			rotorPivot.localRotation = Quaternion.Slerp (rPOrientation, rPtargetOrientation, moveStep);
			
			// Completion is judged only on the base pivot; the rotor pivot is snapped to its
			// target at the same time regardless of how close it is.
			if (Mathf.Abs (this.transform.localRotation.eulerAngles.x - baseRPtargetOrientation.eulerAngles.x) < 0.1f)
			{
				bBaseRotorRotate = false;
				bExtend = true;
				
				// Don't want non-updated end results!
				this.transform.localRotation = baseRPtargetOrientation;
				rotorPivot.localRotation = rPtargetOrientation;
				
			}
		}
		else if (bExtend)
		{
			// Change the scale of the extension component. Pivot wise, move it forward so that the extension component
			// stretches to the rotor barrel
			extensionTargetPoint = extensionPivot.localPosition;
			extensionTargetPoint.y = -0.25f;
			extensionTargetPoint.z = 4f;
			
			
			extensionPivot.localPosition = Vector3.Lerp ( extensionPivot.localPosition, extensionTargetPoint, moveStep*2);
			// A 0.25 tolerance on z alone; y is forced to its target by the snap below.
			if (Mathf.Abs(extensionPivot.localPosition.z - extensionTargetPoint.z) < 0.25f)
			{
				bExtend = false;
				bRotor = true;
				
				extensionPivot.localPosition = extensionTargetPoint;
			}
		}
		else if (bRotor && bAlligned)
		{
			// Change the scale of the rotor. Scale it up with the vector3 lerp function
			rotor.localScale = Vector3.Lerp ( rotor.localScale, rotorScaleTarget, moveStep);
			// At 0.58 full scale, within 0.02 means the rotor is at least about 0.56 wide before
			// snapping.
			if (Mathf.Abs(rotor.localScale.x - rotorScaleTarget.x) < 0.02f)
			{
				// Done doing that. Start the rotate bit in Update
				bTarget = true;
				bRotor = false;
				
				// Don't want non-updated end results!
				rotor.localScale = rotorScaleTarget;
				// Switches the target to the retracted size so a later deactivation shrinks the
				// rotor to 0.1.
				rotorScaleTarget = new Vector3(0.1f, 0.1f, 0.02f);
				if(transform.parent.name == "Turret 2")
				{
					// Mutes the loop when the effects volume is zero, otherwise uses the fixed 0.3
					// volume.
					if(AudioHolder_CSharp.Instance.GetFXVolume() == 0)
					{
						audio.volume = 0;
					}
					if(AudioHolder_CSharp.Instance.GetFXVolume() > 0)
					{
						audio.volume = 0.3f;
					}
					audio.enabled = true;
					
				}
			}
		}
	}
	void DeActivateSpeedBuster()
	{
		// Retracts scale and tube together each frame. Once retracted, the rotor stops and the
		// sequence starts again from the speed buster rotation on the next activation.
		rotor.localScale = Vector3.Lerp ( rotor.localScale, rotorScaleTarget, moveStep);

			// Change the position of the extension component. Pivot wise, move it back so that the extension component
			// retracts into the rotor barrel
			extensionTargetPoint = extensionPivot.localPosition;
			extensionTargetPoint.y = -0.1f;
			extensionTargetPoint.z = 0.2f;
			
			
			extensionPivot.localPosition = Vector3.Lerp ( extensionPivot.localPosition, extensionTargetPoint, moveStep);
		
		// During retraction the parent follows the wheel's x every frame in both directions.
		transform.parent.position = new Vector3(bikeWheel.position.x, transform.parent.position.y, transform.parent.position.z);
	
		// Retraction ends on rotor scale alone; the tube may still be moving and stops being
		// lerped afterward.
		if (Mathf.Abs(rotor.localScale.x - rotorScaleTarget.x) < 0.01f)
			{
				bDeActivate = false;
				bTarget = false;
				bSpeedBusterRotate = true;
				if(transform.parent.name == "Turret 2")
				{
					audio.enabled = false;
				}
			}
	}
	
}
