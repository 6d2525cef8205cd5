using UnityEngine;

/// <summary>
/// Finish trigger that freezes time and converts the remaining time into a bonus once the bike is
/// past a point 100 units ahead.
/// </summary>
public class PhaseEnd_CSharp : MonoBehaviour {
	private bool bIsLevelEnd;				//WHEN TRIGGER ENTER, BOOLEAN IS TRUE
	private bool bRunOnce;					//RUN ONCE

	private float bikePosition;				//BIKE POSITION
	private float target;					//MAKE SURE BIKE IS 100 UNITS BEYOND TRIGGER BEFORE CALCULATING TIME BONUS

	private const float timePointsPerSecond = 10f;		//TIME BONUS s = 10p
	private int timeBonus;								//TIME BONUS
	
	// Use this for initialization
	void Start () {
		bIsLevelEnd = false;
		bRunOnce = true;
		bikePosition = 0;
		target = 0;
		timeBonus = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(bIsLevelEnd && bRunOnce){
			PhaseEnd();
		}
	}
	
	//RUN PHASE END COMMANDS
	void PhaseEnd(){
		bikePosition = BikeController_CSharp.Instance.bikePosition.x;

		if(bikePosition>target){
			// Cleared first so the freeze and bonus happen only once.
			bRunOnce = false;
			LevelManager_CSharp.Instance.FreezeTime();		//STOP TIME
			LevelManager_CSharp.Instance.SetPhaseEnd(bIsLevelEnd);

			CalculateTimeBonus();							//CALCULATE TIME BONUS
		}
	}
	
	//TIME BONUS CALCULATION
	//s --> 10p
	void CalculateTimeBonus(){
		// For example, 42.37 s remaining times 10 is 423.7, which rounds to 424.
		timeBonus = Mathf.RoundToInt(LevelManager_CSharp.Instance.GetTimeRemaining() * timePointsPerSecond);
		LevelManager_CSharp.Instance.SetTimeBonus(timeBonus);
	}

	//TRIGGER ENTER FOR PHASE END
	void OnTriggerEnter(Collider hit){
		// The entering collider must have an attached Rigidbody.
		if(hit.attachedRigidbody.gameObject.CompareTag("bike")){
			bikePosition = BikeController_CSharp.Instance.bikePosition.x;
			
			target = bikePosition + 100;

			bIsLevelEnd = true;
			// Invincibility stops the countdown, so the remaining time holds from here to the
			// bonus.
			BikeController_CSharp.Instance.bIsInvincible =true;

			//STOP FOLLOWING
			CameraScroll_CSharp.Instance.SetTarget(null);
			
			//DEACTIVATE HUD
			GUITex_CSharp.Instance.DeactivateHUD();
							
		}
	}
}
