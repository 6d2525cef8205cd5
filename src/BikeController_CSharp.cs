/*
 * Drives a physics bike across three lanes. In each FixedUpdate, while control is allowed, it sets
 * rear-wheel motor and brake torque from the forward axis and an automatic gear, adds drag while
 * airborne, caps wheelies, leans the body and steers the rear wheel toward a target lane. In each
 * Update it reads input, picks that target lane, syncs boost and audio with the HUD and level
 * manager, and starts the death sequence once health reaches zero. GetInputs and Strafe share the
 * lane state: GetInputs sets designatedZPosition and bStrafe, and Strafe steers until Z equals the
 * target, then snaps to it and clears the flags. Other scripts reach the bike through Instance and
 * its mode, health and physics accessors.
 */
using UnityEngine;

public class BikeController_CSharp : MonoBehaviour {
	/// <summary>
	/// Lane targets are -8 for lane -1, 8 for lane 1 and 0 for lane 0. GetInputs compares rounded Z
	/// with these exact values, so they must stay whole numbers.
	/// </summary>
	private const float strafeRightPosition = -8.0f;
	private const float strafeLeftPosition = 8.0f;
	private const float defaultZPosition = 0.0f;
	
	/// <summary>
	/// Cached singleton, filled on first use of Instance.
	/// </summary>
	private static BikeController_CSharp instance = null;

	private AudioClip bikeSound;
	private bool bIsTouch;
	public bool bCanControl = true;
	public bool bCanAccelerate = true;
	public bool bCanStrafe = true;
	public bool bInAcceltron;	
	private bool bAudioToggle;
	public bool bIsInvincible;	
	private int laneNumber;
		
	public WheelCollider frontWheel;
	public WheelCollider rearWheel;
	private float surgeTimer;
	private float surgeTime;
	public Rigidbody spawnPoint;
	
	// Thrust
	private ParticleRenderer leftThrustRender;
	private ParticleRenderer rightThrustRender;
	private ParticleEmitter leftThrustEmitter;
	private ParticleEmitter rightThrustEmitter;
	private bool thrustToggle = true;
	private float thrustFraction;
	private float maxThrustFraction = 0.4f;
	private Material boostMaterial;
	private Material smokeMaterial;
	private Color green;
	private Color red;
	private Color thrustColor;
	
	//Speed
	public float bikeVelocity;
	public float maxVelocity = 140;
	public float minVelocity = 10;
	
	//Gear
	public int CurrentGear = 0;
	public float[] GearRatio = new float[6];
	
	//Acceleration
	public float forwardMovementAxis;
	
	//Torque
	public float EngineTorque = 98;
	public float MaxEngineRPM = 9750.0f;
	public float MinEngineRPM = 1000.0f;

	//Handling
	private float horizontalMovementAxis;
	
	//Strafe
	public bool bReachedZPoint;
	public bool bStrafe;
	private int strafeDirection;
	private float designatedZPosition;
	private float currentZPosition;
	private float steerVelocity;
	private float strafeTime;
	
	private float steerFactor;
	private float steerInclination;
	private float maxSteerInclination;
	private float minSteerInclination;
	
	private float EngineRPM;
	public int bikeHealth;
	
	//Misc
	public Vector3 bikePosition;
	public Vector3 bikeLocalPosition;
	public bool bBoost;
	
	//Scripts
	private GUITex_CSharp guiScript;
	public RibMovement_CSharp leftFangScript;
	public RibMovement_CSharp rightFangScript;
	
	//DeathSequence
	private float dyingTimeAcc = 0.0f;
	private bool bDead = false;
	private bool bIsDying = false;
	private Vector3 deathPosition;
	private Vector3 deathPositionOffset;
	private Vector3 centerOfMassOffset;
	private Vector3 initialCenterOfMass;
	private Transform human;
	
	public float motorTorque;
	public Vector3 rot;
	public float rearRPM;
	public float frontRPM;
	
	
	private Secondary_Weapon_CSharp RightRocketLauncher;
	private Secondary_Weapon_CSharp LeftRocketLauncher;
	
	private float jumpDuration;
	
	private BikeController_CSharp() {}
	
	/// <summary>
	/// Searches the scene on first access and caches the result. Returns null while no controller
	/// exists.
	/// </summary>
	public static BikeController_CSharp Instance { 
		get {
			if (instance == null) { 
				instance = FindObjectOfType(typeof(BikeController_CSharp)) as BikeController_CSharp; 
			} return instance; 
		} 
	}
	
	/// <summary>
	/// The engine sound stays off and silent until TimeOutsAndPauses applies the level's SFX and
	/// pause state.
	/// </summary>
	void Awake() {
		audio.enabled = false;
		audio.volume = 0;
	}
	
	// Use this for initialization
	void Start () {
		
		
		// Death state and full health are reset before Update or SetHealth can read them.
		bDead = false;
		bIsDying = false;
		bikeHealth = 100;
	
		guiScript = GameObject.Find("GUI_HUD_Mobile").transform.GetComponent<GUITex_CSharp>();
		laneNumber = 0;
		bikePosition = transform.position;
		rigidbody.tag = "bike";
		bReachedZPoint = true;
		bStrafe = false;
		strafeDirection = 0;
		currentZPosition = defaultZPosition;
		designatedZPosition = currentZPosition;
		strafeTime = Time.deltaTime;
		steerFactor = 6.0f/maxVelocity;
		steerVelocity = 10.0f;
		steerInclination = 0;
		maxSteerInclination = 30.0f;
		minSteerInclination = 0;
		
		deathPositionOffset = new Vector3(-0.2f, -0.2f, 0);
		centerOfMassOffset = new Vector3(0.2f, -0.1f, 0.0f);
		// Keeps the unshifted center of mass, then moves it by centerOfMassOffset.
		initialCenterOfMass = rigidbody.centerOfMass;
		rigidbody.centerOfMass += centerOfMassOffset;
		
		leftFangScript = transform.FindChild("Rib Left").GetComponent<RibMovement_CSharp>();
		rightFangScript = transform.FindChild("Rib Right").GetComponent<RibMovement_CSharp>();
		
		red = Color.green;
		human = transform.FindChild("RIDER");
		
		Spawn();
		
		// Z position is frozen so the bike holds its lane. OnStrafeCheck lifts this during a lane
		// change.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		
		RightRocketLauncher = transform.FindChild("Right Holster").GetComponent<Secondary_Weapon_CSharp>();
		LeftRocketLauncher = transform.FindChild("Left Holster").GetComponent<Secondary_Weapon_CSharp>();
		
		// The bike accelerates with no input until a brake input or BrakeMode changes the axis.
		forwardMovementAxis = 1.0f;
		
		jumpDuration = 2.2f;
		currCamPosition = Vector3.zero;
		currShakeIntensity = 0.0f;
		shakeIntesnity = 1.2f;
		shakeDecay = 0.09f;
		bShaking = false;
		surgeTime = 4f;
		surgeTimer = 0.0f;
		
		CameraScroll_CSharp.Instance.SetTarget(transform,true);
		
		bikeSound = audio.clip;
	}
	
	void Spawn() {
		// Moves only the position. Velocity and rotation carry over.
		rigidbody.position = spawnPoint.rigidbody.position;
	}
	
	void OnDeath() {
		Spawn();
	}
	
	private float shakeTriggerTimer;
	
	private Vector3 currCamPosition;
	private float currShakeIntensity;
	
	//Settings
	private float shakeIntesnity;
	private float shakeDecay;
	
	private bool bShaking; //Internal
	
	/// <summary>
	/// Arms a shake when the rear wheel leaves the ground, recording the time and the camera
	/// position. Once the wheel is grounded again, CameraShake runs every frame until the shake
	/// ends.
	/// </summary>
	void CheckShake() {
		if (!bShaking && !rearWheel.isGrounded) {
			shakeTriggerTimer = Time.time;
			currShakeIntensity = shakeIntesnity;
			currCamPosition = Camera.main.transform.localPosition;
			bShaking = true;
		}
		//Else-If: Already shaking and back on the ground
		else if(bShaking && rearWheel.isGrounded) {
			CameraShake();
		}
	}
	
	/// <summary>
	/// Shakes only once more than jumpDuration (2.2 s) has passed since takeoff. With intensity 1.2
	/// falling by 0.09 per frame, that gives 14 shaken frames before the next frame ends the shake.
	/// A landing within 2.2 s ends the shake on its first grounded frame without any movement.
	/// </summary>
	void CameraShake() {
		//Set Camera X, Y to currPos
		currCamPosition.y = Camera.main.transform.localPosition.y;
		currCamPosition.x = Camera.main.transform.localPosition.x;
		if(currShakeIntensity > 0 && jumpDuration - (Time.time - shakeTriggerTimer) < 0f) {
			Camera.main.transform.localPosition = currCamPosition + (Random.insideUnitSphere) * currShakeIntensity;
			currShakeIntensity -= shakeDecay;
		}
		else if(bShaking) {
			shakeTriggerTimer = 0.0f;
			bShaking = false;
		}
	}
	
	/// <summary>
	/// Euler X runs from 0 to 360. A pitch between 30 and 60 is forced back to 30 and the rear
	/// suspension collapses; below 30 the suspension is 0.45. At 60 or more, which includes
	/// nose-down angles near 360, nothing is changed.
	/// </summary>
	void CheckWheelie() {
		rot = rigidbody.transform.localRotation.eulerAngles;
		if(rot.x < 60) {
			if(rot.x > 30) {
					rearWheel.suspensionDistance = 0.0f;
					rot.x = Mathf.Clamp(rot.x, 0.0f, 30.0f);
					Quaternion tempRotation = Quaternion.Euler(rot);
					rigidbody.transform.localRotation = tempRotation;
			}
			else {
				rearWheel.suspensionDistance = 0.45f;
			}
		}			
	}
	
	/// <summary>
	/// Averages both wheel RPMs and scales by the current gear ratio. For example, wheels at 400
	/// and 600 with ratio 10 give 5000.
	/// </summary>
	void RPM() {
		EngineRPM = (rearWheel.rpm + frontWheel.rpm) / 2 * GearRatio[CurrentGear];
		
		rearRPM = rearWheel.rpm;
		frontRPM = frontWheel.rpm;
	}
	
	/// <summary>
	/// At or above the maximum, picks the lowest-index gear whose rear-wheel RPM times ratio stays
	/// under MaxEngineRPM. At or below the minimum, picks the highest-index gear above
	/// MinEngineRPM. If no gear fits, the current gear is kept. Only the rear wheel is used here,
	/// while EngineRPM also averages in the front wheel.
	/// </summary>
	void ShiftGears() {
		int AppropriateGear;
		
		if (EngineRPM >= MaxEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < GearRatio.Length; i ++ ) {
				if (rearWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	
		if (EngineRPM <= MinEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for (int j = GearRatio.Length-1; j >= 0; j -- ){
				if (rearWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	void Torque() {
		// Pitch comes from the previous step's EngineRPM, because RPM() runs after this line. For
		// example, 4875 of 9750 gives 1.5; the value is capped at 2 below.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
	
		RPM();
		ShiftGears();
		AssignGlobals();	
		WheelHit rearWHitInfo;	
		rearWheel.GetGroundHit(out rearWHitInfo);
		if (audio.pitch > 2.0f) {
			audio.pitch = 2.0f;
		}
		
		//Torque update
		if (forwardMovementAxis > 0.0f && bikeVelocity < maxVelocity && bikeVelocity >= minVelocity && bCanAccelerate) {
			rearWheel.brakeTorque = 0;
			frontWheel.brakeTorque = 0;
			rearWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*forwardMovementAxis;
			
		} else if (forwardMovementAxis < 0.0f  && bikeVelocity > minVelocity) { //Braking
			if (bikeVelocity > maxVelocity/2) {
				rearWheel.brakeTorque =  800;
			}
			else {
				rearWheel.brakeTorque =  100;
			}
			WheelHit rearWHit;	
			rearWheel.GetGroundHit(out rearWHit);
		} else if (bikeVelocity > maxVelocity) {
			rearWheel.brakeTorque= 100;
		} else if(bikeVelocity > minVelocity) {
			rearWheel.brakeTorque = 50;
		} else {
			rearWheel.brakeTorque = 0;
			frontWheel.brakeTorque = 0;
			rigidbody.velocity = new Vector3(minVelocity, rigidbody.velocity.y, rigidbody.velocity.z);
		}
		
		// After thrust emission starts, this fraction is half the speed ratio, capped at 0.4. At
		// 140 of 140 it is 0.5, which is capped to 0.4.
		if (!thrustToggle) {
			thrustFraction = bikeVelocity/maxVelocity;
			thrustFraction *= 0.5f;
			if (thrustFraction > maxThrustFraction) {
				thrustFraction = maxThrustFraction;
			}
		}
		
		motorTorque = rearWheel.motorTorque;
	}
	
	/// <summary>
	/// Runs each physics step while bStrafe is set. The lane change finishes only when
	/// currentZPosition equals the target exactly, which works because GetInputs rounds it to a
	/// whole number every frame.
	/// </summary>
	void Strafe() {
		rearWheel.suspensionDistance = 0.0f;
		
		//Rightward movement
		if (currentZPosition > designatedZPosition) {
			// Z above the target, such as going from 0 toward -8, gives a positive steer angle.
			rearWheel.steerAngle = steerVelocity;
		} else if(currentZPosition < designatedZPosition) { //Leftward movement
			rearWheel.steerAngle = -steerVelocity;
		} else {
			rearWheel.steerAngle = 0;
			rearWheel.suspensionDistance = 0.45f;
			// Sideways velocity is cleared and Z is snapped to the target so the Z freeze in
			// OnStrafeCheck holds the bike in the lane.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, 0);
			rigidbody.transform.position = new Vector3(rigidbody.transform.localPosition.x, rigidbody.transform.localPosition.y, designatedZPosition);
			currentZPosition = designatedZPosition;
			bReachedZPoint = true;
			bStrafe = false;
			strafeDirection = 0;
		}
		
		// The lane number follows the target rather than the current position, so it changes as
		// soon as a move starts.
		if (designatedZPosition == strafeRightPosition) {
			laneNumber = -1;
		} else if (designatedZPosition == strafeLeftPosition) {
			laneNumber = 1;
		} else {
			laneNumber = 0;
		}
		
		currentZPosition = rigidbody.transform.localPosition.z;
	}
	
	/// <summary>
	/// While strafing with the front wheel grounded, the bike leans fully (30°) during the first
	/// half of a move and sits upright once Z is within 4 units of the target. Going from 0 to -8,
	/// Z of -2 gets 30 and Z of -6 gets 0. The sign of the lean follows the direction of travel.
	/// </summary>
	void StrafeInclination() {
		Vector3 rot = rigidbody.transform.localRotation.eulerAngles;
		
		if (bStrafe == true && frontWheel.isGrounded) {
			if (currentZPosition > designatedZPosition) {
				if (Mathf.Abs(currentZPosition) < 4 && Mathf.Abs(currentZPosition) > Mathf.Abs(designatedZPosition)) {
					steerInclination = minSteerInclination;
				} else if(Mathf.Abs(currentZPosition) > 4 && Mathf.Abs(currentZPosition) < Mathf.Abs(designatedZPosition)) {
					steerInclination = minSteerInclination;
				} else {
					steerInclination = maxSteerInclination;
				}
			} else if (currentZPosition < designatedZPosition) {
				if (Mathf.Abs(currentZPosition) < 4 && Mathf.Abs(currentZPosition) > Mathf.Abs(designatedZPosition)) {
					steerInclination = minSteerInclination;
				} else if(Mathf.Abs(currentZPosition) > 4 && Mathf.Abs(currentZPosition) < Mathf.Abs(designatedZPosition)) {
					steerInclination = minSteerInclination;
				} else {
					steerInclination = -maxSteerInclination;
				}
			}
		} else {
			steerInclination = minSteerInclination;
		}
		
		// Roll eases toward the chosen lean at five times the fixed step. Y is forced to 270 every
		// step, which overrides any yaw from physics.
		rot.z = Mathf.LerpAngle(rot.z, steerInclination, Time.fixedDeltaTime*5);
		rot.y = 270;
		
		Quaternion tempRotation = Quaternion.Euler(rot);
		rigidbody.transform.localRotation = tempRotation;
	}
	
	//Constant updatable variables
	void AssignGlobals() {
		//Velocity
		bikeVelocity =  rigidbody.velocity.x;
		
		//Steering
		steerFactor = 7.0f*maxVelocity;
		steerVelocity = 11.0f;
	}
	
	/// <summary>
	/// Lerp clamps t = Time.time/2 to 1 after two seconds of play. From then on every airborne step
	/// gets drag 0.23, and grounded steps get none.
	/// </summary>
	void OnGroundCheck() {
		if (!rearWheel.isGrounded) {
			rigidbody.drag = Mathf.Lerp(0.0f, 0.23f, Time.time/2);
		} else {
			rigidbody.drag = 0.0f;
		}
	}
	
	/// <summary>
	/// Z is frozen only while the bike is settled in a lane. During a lane change Z is free so
	/// steering can move it, while X and Y rotation stay frozen either way.
	/// </summary>
	void OnStrafeCheck() {
		if (bReachedZPoint) {
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		} else {
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}
	}
	
	/// <summary>
	/// Passes the requested boost to the HUD script and keeps its answer. Torque and top speed are
	/// then 120/140 normally and 160/190 when boosting, and they are rewritten every frame.
	/// </summary>
	void OnBoostCheck() {
		bBoost = guiScript.SetBoost(bBoost);
					
		if(!bBoost) {
		  	EngineTorque = 120.0f;
		  	maxVelocity = 140.0f;
		} else if(bBoost) {
		  	EngineTorque = 160.0f;
		  	maxVelocity = 190.0f;
		}
	}
	
	//On touch
	public void BrakeMode() {
		forwardMovementAxis = -1f;
	}
	
	public void AccelerationMode() {
		forwardMovementAxis = 1f;
	}
	
	/// <summary>
	/// Only a request. OnBoostCheck hands it to the HUD script next frame.
	/// </summary>
	public void BoostMode(bool tempbBoost) {
		bBoost = tempbBoost;
	}
	
	public void ActivateRLauncher() {
		RightRocketLauncher.bActivate = true;
		LeftRocketLauncher.bActivate = true;
	}
	
	/// <summary>
	/// A negative value asks for the right lane and a positive one for the left. GetInputs acts on
	/// it only while the bike is settled, and Strafe clears it when a move completes.
	/// </summary>
	public void StrafeMode(int tempDirection) {
		strafeDirection = tempDirection;
	}
	
	// Update is called once per frame
	void Update () {
		GetInputs();
		CheckShake();
		
		OnStrafeCheck();
		OnBoostCheck();
		
		TimeOutsAndPauses();
		
		// Thrust particles start the first time speed passes 10. thrustToggle then stays false,
		// which turns on the thrust fraction update in Torque.
		if (bikeVelocity > 10 && thrustToggle) {
			transform.FindChild("LeftThrustPoint").transform.particleEmitter.emit = true;
			transform.FindChild("RightThrustPoint").transform.particleEmitter.emit = true;
			thrustToggle = false;
		}
		
		// Health is clamped to zero and control is removed, after which FixedUpdate also runs
		// DieSequence every step.
		if (bikeHealth <= 0) {	
			bikeHealth = 0;
			bCanControl = false;
			DieSequence();
		}
	}
	
	/// <summary>
	/// With control, runs torque, drag, the wheelie cap, lean and any active lane change in that
	/// order. Without control, it advances the death sequence.
	/// </summary>
	void FixedUpdate() {
		if (bCanControl) {
			Torque();
			OnGroundCheck();
			CheckWheelie();
			StrafeInclination();
			
			if (bStrafe) {
				Strafe();
			}
			
		} else {
			DieSequence();
		}
	}
	
	void GetInputs() {
		bikePosition = transform.position;
		bikeLocalPosition = transform.localPosition;
		
		if (bCanControl) {
			currentZPosition = rigidbody.transform.localPosition.z;
			// Rounding lets Z match the lane constants exactly; for example, a raw -7.6 becomes -8
			// and counts as the right lane.
			currentZPosition = Mathf.Round(currentZPosition);
			
			
			//Movement
			if(Input.GetAxis("Vertical") < 0) {
				forwardMovementAxis = -1;
			} else if(Input.GetAxis("Vertical") > 0) {
				forwardMovementAxis =1;
			}
			
			// A lane change starts only when no move is in progress and acceleration is not
			// blocked. Going right from 0 targets -8 and from 8 targets 0, and at -8 the request
			// is ignored. If rounded Z matches no lane, the old target is kept but bStrafe is
			// still set.
			if (bCanStrafe && bCanAccelerate) {
				if ((strafeDirection < 0 && bReachedZPoint) || (Input.GetButtonDown("Strafe_Right") && bReachedZPoint)) {
					if (currentZPosition != strafeRightPosition) {
						bReachedZPoint = false;
						
						if (currentZPosition == defaultZPosition) {
							designatedZPosition = strafeRightPosition;
							currentZPosition = 0;
						} else if (currentZPosition == strafeLeftPosition) {
							designatedZPosition = defaultZPosition;
							currentZPosition = strafeLeftPosition;
						}
						
						bStrafe = true;
					}
				} else if((strafeDirection > 0 && bReachedZPoint) || (Input.GetButtonDown("Strafe_Left") && bReachedZPoint)) {
					if (currentZPosition != strafeLeftPosition) {
						bReachedZPoint = false;
						
						if (currentZPosition == defaultZPosition) {
							designatedZPosition = strafeLeftPosition;
							currentZPosition = 0;
						} else if (currentZPosition == strafeRightPosition) {
							designatedZPosition = defaultZPosition;
							currentZPosition = strafeRightPosition;
						}
						
						bStrafe = true;
					}
				}
			}
			
			
			
			//Weapons
			if (Input.GetAxis("Fire2") > 0) {
					RightRocketLauncher.bActivate = true;
					LeftRocketLauncher.bActivate = true;
			}
		}
		
		// After Purged, acceleration returns once surgeTimer passes surgeTime (4 s). The count
		// runs even while control is off.
		if (!bCanAccelerate) {
			surgeTimer += Time.deltaTime;
			
			if (surgeTimer > surgeTime) {
				bCanAccelerate = true;
				surgeTimer = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// dyingTimeAcc grows by deltaTime on every call while the body is awake, from both Update and
	/// FixedUpdate. Stages fire at 60, 160 and 400 times the current deltaTime; at a 0.02 step that
	/// is 1.2, 3.2 and 8.
	/// </summary>
	void DieSequence() {
		if (dyingTimeAcc >= 60*Time.deltaTime) {
			bIsDying = true;
		}
		
		//Detach the human
		if (human.parent != null && dyingTimeAcc >= 160*Time.deltaTime) {
			human.parent = null;
			human.gameObject.AddComponent("Rigidbody");
			
			human.rigidbody.useGravity = true;
		}
		
		if (!rigidbody.IsSleeping()) {
			dyingTimeAcc += Time.deltaTime;
		}
		
		deathPosition = rigidbody.transform.localPosition;
		deathPosition -= deathPositionOffset;
		rigidbody.angularDrag = 0.0f;
		rigidbody.constraints = RigidbodyConstraints.None;
		rearWheel.motorTorque = Mathf.Lerp(rearWheel.motorTorque, 0.0f, 300*Time.deltaTime);
		
		// The explosion impulse repeats on every call until the first stage sets bIsDying.
		if(!bIsDying) {
			rigidbody.AddExplosionForce(600f, deathPosition, 20.0f, 2.0f, ForceMode.Impulse);
		}

		transform.FindChild("LeftThrustPoint").transform.particleEmitter.emit = false;
		transform.FindChild("RightThrustPoint").transform.particleEmitter.emit = false;
		
		// The last stage resets the timer and sets bDead, which TimeOutsAndPauses passes to the
		// level manager. It also puts both bodies to sleep, and a sleeping body stops the timer.
		if (dyingTimeAcc >= 400*Time.deltaTime) {
			dyingTimeAcc = 0.0f;
			bDead = true;
			rigidbody.Sleep();
			human.rigidbody.Sleep();
			audio.pitch = Mathf.Lerp(audio.pitch, 0.0f, 300 * Time.deltaTime);
	}
	}
		
	public int GetHealth() {
		return bikeHealth;
	}
	
	/// <summary>
	/// Invincibility blocks the new value, but the death check still runs on the current health.
	/// </summary>
	public void SetHealth(int tempHealth) {
		if (!bIsInvincible) {
			bikeHealth = tempHealth;
			guiScript.SetHealthtoGUI(bikeHealth);
		}
		
		if (bikeHealth <= 0) {
			DieSequence();
			bCanControl = false;
		}
	}
	
	public Vector3 GetVelocity() {
		return rigidbody.velocity;
	}
	
	public void SetVelocity(Vector3 tempVelocity) {
		rigidbody.velocity = tempVelocity;
	}
	
	public Vector3 GetPosition() {
		return bikePosition;
	}
	
	public bool RLauncherActive() {
		return RightRocketLauncher.bActivate;
	}
	
	public float GetMotorTorque() {
		return rearWheel.motorTorque;
	}
	
	public void SetMotorTorque(float tempTorque) {
		rearWheel.motorTorque = tempTorque;
	}
	
	/// <summary>
	/// Yaw ping-pongs between 0 and 0.3 degrees over time, keeping pitch and roll from the last
	/// CheckWheelie reading.
	/// </summary>
	void SkidAnimation() {
		float tempRot = Mathf.PingPong(Time.time/10, 0.3f);
		Quaternion tempRotation = Quaternion.Euler(new Vector3(rot.x, tempRot, rot.z));
		rigidbody.transform.localRotation = tempRotation;
	}
	
	void TimeOutsAndPauses() {
		// The engine is muted whenever the level is paused, timed out, at a phase start or end,
		// dead, or not yet started.
		if (LevelManager_CSharp.Instance.GetPause() || LevelManager_CSharp.Instance.IsTimeOut() || LevelManager_CSharp.Instance.GetPhaseEnd() || LevelManager_CSharp.Instance.IsDead() || LevelManager_CSharp.Instance.GetPhaseStart() || !LevelManager_CSharp.Instance.GetLevelStart()) {
		    transform.audio.volume = 0;
		} else {
			transform.audio.volume = 0.1f;
		}
		
		LevelManager_CSharp.Instance.Dead(bDead);
		
		int sfxVal = LevelManager_CSharp.Instance.GetSFX();
		
		// SFX value 1 enables the source and 0 disables it. Any other value leaves it as it is.
		if (sfxVal == 1) {
			audio.enabled = true;
		} else if (sfxVal == 0) {
			audio.enabled = false;
		}
	}
	
	public float GetFMA() {
		return forwardMovementAxis;
	}
	
	/// <summary>
	/// Blocks acceleration and lane changes until the surge timer in GetInputs runs out.
	/// </summary>
	public void Purged() {
		bCanAccelerate = false;
	}
	
	public int GetLaneNumber() {
		return laneNumber;
	}
}
