using UnityEngine;

public class PhaseStart_CSharp : MonoBehaviour {
	//RETURN WHEN THE BIKE ENTERS

	private bool bIsLevelStart;
	private bool bRunOnce;
	
	// Use this for initialization
	void Start () {
		//ASSIGN BOOLEANS
		bIsLevelStart = false;
		bRunOnce = true;
	}
	
	/// <summary>
	/// Only the bike's first exit sets phase start and freezes time. Time stays frozen until
	/// UnFreezeTime is called.
	/// </summary>
	void OnTriggerExit(Collider hit){
		
		//IF COLLDIER IS BIKE AND PHASE HAS NOT STARTED
		if(hit.attachedRigidbody.CompareTag("bike")&& !bIsLevelStart){
			bIsLevelStart = true;
			LevelManager_CSharp.Instance.SetPhaseStart(bIsLevelStart);		//SET PHASE START TO TRUE
			LevelManager_CSharp.Instance.FreezeTime();						//STOP TIME
		}
	}
}
