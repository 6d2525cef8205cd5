/*
 * Drives an enemy vehicle on three wheel colliders relative to the bike, in two phases stepped
 * from FixedUpdate. Phase 1 keeps the vehicle 100 to 200 units ahead on x by braking or by
 * matching 1.5 times the bike's motor torque. Once DoJump sets bJump, it steers and accelerates
 * toward z -8, and reaching that switches it to phase 2. Phase 2 holds it 175 to 225 units ahead
 * and, after a random wait, steers to the bike's z and snaps there. Rigidbody constraints are
 * rewritten each step so that z movement is free only during a jump or lane change.
 */
using UnityEngine;

public class TwisterMovement_CSharp : MonoBehaviour 
{
	/// <summary>
	/// Braking happens only above 7 on x, and acceleration only below 160.
	/// </summary>
	const float minVelocity = 7f;
	const float maxVelocity = 160f;
	
	/// <summary>
	/// FollowPlayer and StayAhead reset both bounds on every call, so these starting values are
	/// replaced on the first physics step.
	/// </summary>
	float maxFrontDistance = 200f;
	float minFrontDistance = 150f;
	
	bool bIsFollow;
	public bool bJump;

	public bool bChangeLane;	// Attempts to change lane
	public bool bCanChangeLane;	// Based on input into lanechange and spacing between other twisters

	public WheelCollider frontWheelCollider;
	public WheelCollider rearLWheelCollider;
	public WheelCollider rearRWheelCollider;

	BikeController_CSharp bikeSingleton;

	bool bRunOnce;

	Vector3 bikeVel;
	Vector3 twisterVelocity;
	/// <summary>
	/// One SmoothDamp velocity is shared by all three wheel torques, so each call in a step changes
	/// the state the next call reads.
	/// </summary>
	float velocityFraction;

	int phase;

	float dist;

	float laneChangeTimer;
	float laneChangeTime;
	
	/// <summary>
	/// Only lanes[0], which is -8, is read, as the z position that ends the jump.
	/// </summary>
	float[] lanes = {-8.0f, 8.0f, 0f};
	float newLane;

	// Use this for initialization
	void Start () 
	{
		bIsFollow = false;
		bJump = false;
		bChangeLane = false;
		bCanChangeLane = false;

		bikeSingleton = BikeController_CSharp.Instance;

		velocityFraction = 2.8f;

		// Sets the center of mass to local (2, -3, 0), 3 units below the body's origin.
		rigidbody.centerOfMass = new Vector3( 2f, -3, 0 );

		rigidbody.tag = "Twister";

		phase = 1;
		newLane = 0f;

		// The first lane-change wait is 2 to 5 seconds; CheckForLane draws the later waits from 6
		// to 15.
		laneChangeTime = Random.Range( 2f, 5.0f );
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		bRunOnce = true;
	}

	void FixedUpdate()
	{
		StageSelect();
		OnGroundCheck();
	}

	void StageSelect()
	{
		switch(phase)
		{
			case 1:
			{
				FollowPlayer();
				// In phase 1, z is unlocked only while jumping; in phase 2, only while changing
				// lane.
				OnStrafeCheck( bJump );
			}break;
			case 2:
			{
				StayAhead();
				OnStrafeCheck( bChangeLane );
				CheckForLane();
			}break;
		}
	}

	// Update is called once per frame
	void Update()
	{
		DistanceCheck();
		if( bRunOnce )
			Intro();
	}
	void Intro()
	{
		// Shows combo 5 once, on the first frame the vehicle is more than 50 units ahead of the
		// bike on x.
		if( bikeSingleton.bikePosition.x + 50f < transform.position.x )
		{
			bRunOnce = false;
			GUITex_CSharp.Instance.ShowCombo(5);
		}
	}
	void DistanceCheck()
	{
		// Positive when the vehicle is ahead of the bike on x.
		dist = rigidbody.position.x - bikeSingleton.bikePosition.x;
	}
	void CheckForLane()
	{

		// Chance Lanes
		if( !bCanChangeLane )
		{
			// This runs inside FixedUpdate, where Time.deltaTime returns the fixed step, so the
			// wait counts physics time.
			laneChangeTimer += Time.deltaTime;
			if( laneChangeTimer > laneChangeTime )
			{
			laneChangeTime = Random.Range( 6.0f, 15.0f );
			laneChangeTimer = 0f;
			bCanChangeLane = true;
			}
		}
		else
		{
			// DecideLane runs on every step while bCanChangeLane is true, so the target z keeps
			// following the bike until LaneChange finishes.
			DecideLane();
		}

		// Permission is given to change lanes
		if( bChangeLane )
		{
			LaneChange();
		}

	}


	void FollowPlayer()
	{
		maxFrontDistance = 200f;
		minFrontDistance = 100f;
		
		// Example in phase 1: at 210 units ahead, grounded and faster than 7, all motor torque is
		// cut and the rear wheels brake at 50. At 90 ahead and slower than 160, torque ramps
		// toward 1.5 times the bike's over a 0.25 s smoothing time. Between 100 and 200 ahead, the
		// vehicle coasts with no motor torque or brake.
		if( dist > maxFrontDistance && frontWheelCollider.isGrounded && rigidbody.velocity.x > minVelocity )
		{
			rearLWheelCollider.motorTorque = 0f;
			rearRWheelCollider.motorTorque = 0f;
			frontWheelCollider.motorTorque = 0f;
			
			rearLWheelCollider.brakeTorque = 50f;
			rearRWheelCollider.brakeTorque = 50f;
		}
		else if( dist < minFrontDistance && frontWheelCollider.isGrounded && rigidbody.velocity.x < maxVelocity )
		{
			rearLWheelCollider.brakeTorque = 0f;
			rearRWheelCollider.brakeTorque = 0f;
			
			rearLWheelCollider.motorTorque = Mathf.SmoothDamp( rearLWheelCollider.motorTorque, bikeSingleton.GetMotorTorque() * 1.5f, ref velocityFraction, 0.25f );
			rearRWheelCollider.motorTorque = Mathf.SmoothDamp( rearRWheelCollider.motorTorque, bikeSingleton.GetMotorTorque() * 1.5f, ref velocityFraction, 0.25f );
			frontWheelCollider.motorTorque = Mathf.SmoothDamp( frontWheelCollider.motorTorque, bikeSingleton.GetMotorTorque() * 1.5f, ref velocityFraction, 0.25f );
		}
		else
		{
			rearLWheelCollider.motorTorque = 0f;
			rearRWheelCollider.motorTorque = 0f;
			frontWheelCollider.motorTorque = 0f;
			
			rearLWheelCollider.brakeTorque = 0f;
			rearRWheelCollider.brakeTorque = 0f;
		}

		if( bJump )
			JumpLane();

	}

	void StayAhead()
	{
		maxFrontDistance = 225f;
		minFrontDistance = 175f;
		
		// The speed checks are nested here and there is no final else. When the vehicle is far
		// ahead but already slow, behind but already at 160, or inside the 175 to 225 band, the
		// previous torques and brakes stay as they were.
		if( dist > maxFrontDistance && frontWheelCollider.isGrounded )
		{
			if( rigidbody.velocity.x > minVelocity )
			{
				rearLWheelCollider.motorTorque = 0f;
				rearRWheelCollider.motorTorque = 0f;
				frontWheelCollider.motorTorque = 0f;
				
				rearLWheelCollider.brakeTorque = 60f;
				rearRWheelCollider.brakeTorque = 60f;
			}
		}
		else if( dist < minFrontDistance && frontWheelCollider.isGrounded )
		{
			if( rigidbody.velocity.x < maxVelocity )
			{
				rearLWheelCollider.brakeTorque = 0f;
				rearRWheelCollider.brakeTorque = 0f;
				
				// Targets the bike's own torque with a 0.03 s smoothing time, a much faster
				// catch-up than in phase 1.
				rearLWheelCollider.motorTorque = Mathf.SmoothDamp( rearLWheelCollider.motorTorque, bikeSingleton.GetMotorTorque(), ref velocityFraction, 0.03f );
				rearRWheelCollider.motorTorque = Mathf.SmoothDamp( rearRWheelCollider.motorTorque, bikeSingleton.GetMotorTorque(), ref velocityFraction, 0.03f );
				frontWheelCollider.motorTorque = Mathf.SmoothDamp( frontWheelCollider.motorTorque, bikeSingleton.GetMotorTorque(), ref velocityFraction, 0.03f );
			}
		}
	}
	void FacePlayer()
	{
	}

	void DecideLane()
	{
		newLane = bikeSingleton.bikePosition.z;
		bChangeLane = true;
	}

	void LaneChange()
	{

		// Turn if greater than formula
		if( Mathf.Abs( newLane - rigidbody.position.z ) > 0.25f )
		{
			// Move Left
			if( newLane <= rigidbody.position.z )
			{
				// A target at or below the current z gets positive angles and a target above it
				// gets negative ones; the rear pair uses 2 and the front wheel 3.
				rearRWheelCollider.steerAngle = 2f;
				rearLWheelCollider.steerAngle = 2f;
				frontWheelCollider.steerAngle = 3f;
			}
			// Move Right
			else if( newLane > rigidbody.position.z )
			{
				rearRWheelCollider.steerAngle = -2f;
				rearLWheelCollider.steerAngle = -2f;
				frontWheelCollider.steerAngle = -3f;
			}
		}
		else
		{
			// Reached within 0.25 units of newLane. Zeroing z velocity and snapping z to newLane
			// stop any drift past it, and clearing both flags restarts the wait.
			bChangeLane = false;	// Stop changing lanes
			bCanChangeLane = false;	// Make this false so it has to check again
			rigidbody.velocity = new Vector3( rigidbody.velocity.x, rigidbody.velocity.y, 0 );
			rigidbody.position = new Vector3( rigidbody.position.x, rigidbody.position.y, newLane );
			rearRWheelCollider.steerAngle = 0f;
			rearLWheelCollider.steerAngle = 0f;
			frontWheelCollider.steerAngle = 0f;
		}

	}

	void OnGroundCheck()
	{
		if( !frontWheelCollider.isGrounded )
		{
			// Time.time/2 passes 1 after two seconds of game time, after which Lerp clamps and
			// airborne drag stays at 0.33.
			rigidbody.drag = Mathf.Lerp( 0, 0.33f, Time.time/2 );
		}
		else
			rigidbody.drag = 0f;
	}
	void OnStrafeCheck( bool bTemp )
	{
		if( !bTemp )
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
			
			// Yaw is pulled back to 90 degrees only when it is already between 88 and 92; outside
			// that range it is left free.
			if( rigidbody.rotation.eulerAngles.y >= 88f )
			{
				if( rigidbody.rotation.eulerAngles.y <= 92f   )
				{
					Quaternion temp = Quaternion.Euler( rigidbody.rotation.eulerAngles.x, 90f, rigidbody.rotation.eulerAngles.z );
					rigidbody.rotation = Quaternion.Slerp( rigidbody.rotation, temp, Time.fixedDeltaTime * 50f );
				}
			}
			
			
		}
		
		
	}

	void OnRotateCheck()
	{
		if( !bChangeLane )
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			
		}
		else
		{
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			
		}
		
		
	}

	void JumpLane()
	{
		rearRWheelCollider.steerAngle = 5f;
		rearLWheelCollider.steerAngle = 5f;
		frontWheelCollider.steerAngle = 6f;

			rearLWheelCollider.brakeTorque = 0f;
			rearRWheelCollider.brakeTorque = 0f;
			
			// A 0.005 s smoothing time brings the torque to 150 almost at once.
			rearLWheelCollider.motorTorque = Mathf.SmoothDamp( rearLWheelCollider.motorTorque, 150f, ref velocityFraction, 0.005f );
			rearRWheelCollider.motorTorque = Mathf.SmoothDamp( rearRWheelCollider.motorTorque, 150f, ref velocityFraction, 0.005f );
			frontWheelCollider.motorTorque = Mathf.SmoothDamp( frontWheelCollider.motorTorque, 150f, ref velocityFraction, 0.005f );

		// Ends the jump at z -8 or below: the phase becomes 2, z is clamped to -8, steering
		// centres and bJump clears.
		if( rigidbody.position.z <= lanes[0] )
		{
			phase = 2;
			rigidbody.position = new Vector3( rigidbody.position.x, rigidbody.position.y, lanes[0] );
			rearRWheelCollider.steerAngle = 0f;
			rearLWheelCollider.steerAngle = 0f;
			frontWheelCollider.steerAngle = 0f;
			bJump = false;
		}
	}

	public void DoJump()
	{
		bJump = true;
	}


	//===============
	//Utility Functions
	//===============

	// This ones changed to be the front distance on twister script
	public float GetDistance()
	{
		return dist;
	}
	public Vector3 GetVelocity()
	{
		return rigidbody.velocity;
	}
	public int GetStage()
	{
		return phase;
	}
}
