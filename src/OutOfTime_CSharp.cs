using UnityEngine;

/// <summary>
/// Counts down phaseTime minus the time spent not invincible. It shows the time-out or death
/// overlay once and blinks the text under 50 seconds.
/// </summary>
public class OutOfTime_CSharp : MonoBehaviour {

	private LevelManager_CSharp lvlMgrSingleton;        //ASSIGN LEVEL MANAGER INSTANCE
	private bool bIsTimeOut;							//CHECK TIMEOUT BOOLEAN
	public Texture outOfTimetexture;					//TIMEOUT PICTURE
	public Texture deathTexture;						//DEATH PICTURE

	private bool bIsLow;								//WHEN TIME IS LOW, TIME WILL BLINK
	private int presentLevelIndex;
	private float phaseClearTimer;						//PHASE CLEAR TIMER
	private float lapsedTime;							//LAPSE TIME AFTER RECOVERING FROM COLLISION
	private float phaseTime;							//PHASE TIME
	private bool bIsDead;

	private bool bRunOnce;

	private Color blink;								//Here for GUI fading blinker
	private GUITexture timeOutGUI;						//Time out GUI in the scene. Inactive at first
	private Color alpha;								//Alpha value of timeout GUI - transparent at first

	// Use this for initialization
	void Start () {
		lvlMgrSingleton = LevelManager_CSharp.Instance;					//INSTANTIATE LEVEL MANAGER
		bIsTimeOut = false;
		bIsLow = false;
		bIsDead = false;
		// Lets the overlay and the freeze happen only on the first frame of time-out or death.
		bRunOnce = true;
		
		phaseClearTimer = 0f;
		lapsedTime = 0f;
		
		//Can't activate and/or deactive the GameObject.
		timeOutGUI = transform.parent.FindChild("GUI_Out Of Time").transform.GetComponent<GUITexture>();
		// The overlay object stays active but fully transparent until shown at 0.6 alpha.
		alpha = timeOutGUI.color;
		alpha.a = 0f;
		timeOutGUI.color = alpha;
		
		phaseTime = lvlMgrSingleton.GetPhaseTime();
		
		//Blink GUI when time is low
		blink = Color.yellow;
	}
	
	// Update is called once per frame
	void Update () {
		// Elapsed time is updated before the check so the countdown reflects this frame.
		updateLapsedTime();                            //GET LAPSED TIME WHENEVER THERE IS A COLLISION

		CheckForTime();
		if(bIsTimeOut || bIsDead){


			if(bIsTimeOut)
				timeOutGUI.texture = outOfTimetexture;
			else if(bIsDead)
				timeOutGUI.texture = deathTexture;

			if(bRunOnce){
				bRunOnce = false;

				lvlMgrSingleton.FreezeTime();
				alpha.a = 0.6f;
				timeOutGUI.color = alpha;
			}		
		}
		
		//Start blinking timeremaining when lower than 50 seconds left
		
		if(bIsLow)
			LowTimeLeft();

		// Read at the end of Update, so the death overlay appears one frame after IsDead turns
		// true.
		bIsDead = lvlMgrSingleton.IsDead();
	}
	
	//*****************************************************
	//INITIALIZING TIME
	private void CheckForTime(){
		if(!lvlMgrSingleton.IsDead() || !lvlMgrSingleton.GetPhaseEnd()){			//IF SPM MAN IS NOT DEAD OR PHASE END IS FALSE
			// The clock shows 250 minus elapsed time, so 200 s elapsed shows 50.0. At or past 250
			// it shows 0 and times out.
			if(lapsedTime>=phaseTime){												//IF LAPSED TIME IS LONGER THAN THE TOTAL PHASE TIME							
				phaseClearTimer = 0;												//IF SO, SET CLEAR PHASE TIMER TO ZERO
				bIsTimeOut = true;													//AND TIME OUT BOOLEAN TO TRUE
				lvlMgrSingleton.FreezeTime();										//AND FREEZE TIME
			}
			else
				phaseClearTimer = phaseTime - lapsedTime;							//ELSE SET PHASE CLEAR TIMER TO THE TOTAL PHASE TIME - LAPSED TIME
		}
		
		
		// Once set, blinking stays on for the rest of the phase.
		if(phaseClearTimer<50 && !bIsLow){											//IF PHASE CLEAR TIMER IS LESS THAN 50 AND TIME IS VERY LOW BOOLEAN IS FALSE
			bIsLow = true;                                                          //THEN SET TIME IS LOW BOOLEAN TO TRUE
		}
		
		// The "#.0" format drops the leading zero, so 0.5 shows as ".5" and 0 as ".0".
		guiText.text = phaseClearTimer.ToString("#.0");								//SET GUI TEXT TO FLOAT VALUE OF TIME CLEAR TIME WITH ONE DECIMAL
		lvlMgrSingleton.Timer(bIsTimeOut);											//SET TIMER ON LEVEL MANAGER
	}
	
	//*****************************************************
	//UPDATE LAPSED TIME TO AVOID 'DOUBLE/MULTIPLE COLLISION' ERROR
	private void updateLapsedTime(){
		// Invincible time does not count. While invincible, the frozen remaining time is handed
		// over for the finish bonus.
		if(!BikeController_CSharp.Instance.bIsInvincible){							//IF BIKE IS NOT INVINCIBLE
			lapsedTime+=Time.deltaTime;												//THEN KEEP TRACK OF TIME
		}
		else if(BikeController_CSharp.Instance.bIsInvincible){						//IF BIKE IS INVINCIBLE
			lvlMgrSingleton.SetTimeRemaining(phaseClearTimer);						//SET TIME REMAINING BASED ON PHASE CLEAR TIMER
		}
	}
	//*****************************************************
	
	
	//*****************************************************
	//FLASH WHEN TIME IS LOW
	private void LowTimeLeft(){
		// Alpha swings between 0.4 and 1.4 and back every 0.8 s.
		blink.a =0.4f + Mathf.PingPong(Time.time * 2.5f,1.0f);						//USE PING PONG ALGORITHM TO MAKE THE FLASH SEEM SYMMETRICAL						
		guiText.color = blink;
	}
}
