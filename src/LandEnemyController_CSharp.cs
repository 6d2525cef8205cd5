/*
 * Works out engine RPM from the front wheel and current gear, picks a gear that brings that RPM
 * back into range, sets engine sound pitch from RPM, and stores the forward x velocity; RPM must
 * run before ShiftGears and Torque, which read EngineRPM.
 */
using UnityEngine;

public class LandEnemyController_CSharp : MonoBehaviour {
	
	public WheelCollider frontWheel;
	
	public float[] GearRatio = new float[6];
	
	public float EngineTorque = 98f;
	public float MaxEngineRPM = 9750f;
	public float MinEngineRPM = 1000f;
	
	public int CurrentGear;
	
	private float frontRPM;
	private float EngineRPM;
	
	public float vehicleVelocity;
	
	public float maxVelocity = 150f;
	public float minVelocity = 40f;
	
	// use this for initialization
	void Start(){
		
	}
	
	// update is called once per frame
	void Update(){
	
	}
	
	// rpm calculation
	void RPM(){
		// For example, wheel rpm 1000 with ratio 3 gives 1000 / 2 * 3 = 1500.
		EngineRPM = frontWheel.rpm / 2.0f * GearRatio[CurrentGear];
		frontRPM = frontWheel.rpm;
	}
	
	// shifting gears
	void ShiftGears(){
		
		int AppropriateGear;
		
		if(EngineRPM >= MaxEngineRPM){
			AppropriateGear = CurrentGear;
			
			// Takes the lowest gear that keeps the product under the maximum; if none does, the
			// gear stays unchanged.
			for(int i = 0; i < GearRatio.Length; i++){
				if(frontWheel.rpm * GearRatio[i] < MaxEngineRPM){
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if(EngineRPM <= MinEngineRPM){
			
			AppropriateGear = CurrentGear;
			
			// Searches down from the highest gear for the first one above the minimum.
			for(int j = GearRatio.Length-1; j >= 0; j--){
				if(frontWheel.rpm * GearRatio[j] > MinEngineRPM){
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	// torque calculation
	void Torque(){
		// At 9750 RPM the pitch is 2, the cap enforced below.
		audio.pitch = Mathf.Abs(EngineRPM/MaxEngineRPM) + 1f;
		
		AssignGlobals();
		
		// setting starting wheelspeed to vehicle
		WheelHit CorrespondingGroundHit;
		frontWheel.GetGroundHit( out CorrespondingGroundHit);

		if(audio.pitch > 2) {
			audio.pitch = 2;
		}
	}
	
	// stuff
	void AssignGlobals(){
		vehicleVelocity = rigidbody.velocity.x;
	}
}
