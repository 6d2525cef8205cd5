/*
 * Manages a trigger zone that reacts only to a rigidbody tagged "bike". At Start it fetches two
 * SpeedBuster_CSharp components and an AcceltronMove_CSharp component from named siblings under
 * the same parent. On entry both busters activate and the bike is nudged toward lane 0. While the
 * bike stays inside, its velocity is read back and rewritten, and the wall is activated. On exit
 * the busters and wall deactivate and strafing is allowed again. wheelSpeed moves from 0 to 300 to
 * -300 across these stages.
 */
using UnityEngine;

public class AcceltronTrigger_CSharp : MonoBehaviour 
{
	
	bool bBusters;
	
	Transform[] wheels;
	AcceltronMove_CSharp accelMoveScript;
	
	SpeedBuster_CSharp leftBusterScript;
	SpeedBuster_CSharp rightBusterScript;
	
	Vector3 curbVelocity;
	float deltaCurb;
	BikeController_CSharp bikeSingleton;
	
	int wheelSpeed;
	float wheelMag;
	
	
	// Use this for initialization
	void Start () 
	{	
		bikeSingleton = BikeController_CSharp.Instance;
		
		leftBusterScript = transform.parent.FindChild( "Turret 2/Base Rotator" ).GetComponent<SpeedBuster_CSharp>();
		rightBusterScript = transform.parent.FindChild( "Turret 1/Base Rotator" ).GetComponent<SpeedBuster_CSharp>();
		accelMoveScript = transform.parent.FindChild( "Acceltron Wall" ).GetComponent<AcceltronMove_CSharp>();
		
		
		
		wheelSpeed = 0;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		wheelMag = wheelSpeed * Time.deltaTime;

		
		if( leftBusterScript.BusterActivated() && rightBusterScript.BusterActivated() )
			bBusters = true;
		
		
		if( bBusters )
		{
		}
	
	}
	void OnTriggerEnter( Collider hit ) 
	{
		if( hit.attachedRigidbody.CompareTag( "bike" ) )
		{
			leftBusterScript.ActivateAcceltron();
			rightBusterScript.ActivateAcceltron();
			
			// A lane number above 0 strafes by -1 and one below 0 strafes by +1, so the bike
			// always steps toward lane 0.
			if( bikeSingleton.GetLaneNumber() > 0 )
				bikeSingleton.StrafeMode( -1 );
			else if( bikeSingleton.GetLaneNumber() < 0 )
				bikeSingleton.StrafeMode( 1 );
			
			wheelSpeed = 0;
		}
		
	}
	void OnTriggerStay( Collider hit )
	{
		if( hit.attachedRigidbody.CompareTag( "bike" ) )
		{
			
			curbVelocity = bikeSingleton.GetVelocity();

			
			if( bBusters && curbVelocity.x > 30)
			{
				// Slows the bike only while its x speed is above 30, by 30 * fixedDeltaTime per
				// step; that is 0.6 at a 0.02 step.
				curbVelocity.x -= 30 * Time.fixedDeltaTime;
			}
			
			bikeSingleton.SetVelocity( curbVelocity );
			
			// In lane 0 strafing is switched off, so the bike stays centred until OnTriggerExit
			// turns it back on.
			if( bikeSingleton.GetLaneNumber() > 0 )
				bikeSingleton.StrafeMode( -1 );
			else if( bikeSingleton.GetLaneNumber() < 0 )
				bikeSingleton.StrafeMode( 1 );
			else
				bikeSingleton.bCanStrafe = false;

			accelMoveScript.Activate();
			wheelSpeed = 300;

		}
	}
	
	void OnTriggerExit( Collider hit )
	{
		if( hit.attachedRigidbody.CompareTag( "bike" ) )
		{
			leftBusterScript.DeActivateAcceltron();
			rightBusterScript.DeActivateAcceltron();
			
			accelMoveScript.DeActivate();
			bikeSingleton.bCanStrafe = true;
			wheelSpeed = -300;
		}
	}
}
