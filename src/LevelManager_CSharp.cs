using UnityEngine;

/// <summary>
/// Holds phase state (pause, start, end, time-out, death), sets fog and lighting from the scene
/// index on each load, and keeps records and the unlocked count in PlayerPrefs.
/// </summary>
public class LevelManager_CSharp : MonoBehaviour {

	/// <summary>
	/// Start calls SetQuality(0), which replaces this inspector value with 37.
	/// </summary>
	public int frameRate = 23;                              //ONLY CHANGE FRAME RATE OF EACH PHASE, NOT GLOBAL FRAME RATE.

	private const int phaseNumberOffset = 1;                // Change to zero if tutorials are not implemented; one if they are
	
	private const int sewerEndIndex = 7;					//HARD CODED FOR LEVEL ENDS
	private const int bridgeEndIndex = 5;
	
	private const int bridgeStartIndex = 0;					//HARD CODED FOR LEVEL STARTS
	private const int sewerStartIndex = 6;
	
	private const float phaseTime = 250f;					//TOTAL TIME FOR EACH PHASE
	/// <summary>
	/// Static, so the cached manager is reused until Unity reports the object destroyed.
	/// </summary>
	private static LevelManager_CSharp instance;			//SINGLETON
	
	//*********************************************
	//CINEMACHINE SPECIFIC
	private int shotNumber;									//WHICH SHOT WE ARE RECORDING
	//*********************************************
	
	
	//*********************************************
	//GLOBAL VARIABLES SPECIFIC TO LEVEL MANAGER
	private bool bIsPaused;
	private bool bIsPhaseEnd;
		
	private bool bIsPhaseStart;
	private bool bIsPlaying;
	
	private bool bIsTimeOut;
	private bool bIstutorialPhase;
	private bool bIsLoadingLevel;
	private bool bIsDead;
	
	private bool bLevelHasStarted;
	private static bool bSingleShot;
	//*********************************************


	private int presentLevelIndex;				//CHECK FOR THE PRESENT LEVEL INDEX FOR FOG
	private Screenfadeinout_CSharp globalFade;  //GET FADING SCRIPT
	private int phaseRecord;					//CALCULATE PHASE RECORD
	private string phaseName;					//PHASE NAME TO PASS IN TO PLAYERPREFS
	public int[] phaseUnlockWarBucks;			//ARRAY FOR WARBUCKS REQUIRED TO UNLOCK
	private int unlockedphases;					//TOTAL NUMBER OF UNLOCKED PHASES
	

	//************************************
	//END OF PHASE DATA
	private static int nPhases;									
	private int phaseWarBucks;							//ONLY FOR EVE BEHIND THE SPACE AND LION IN THE STREETS ARE LEVEL ENDS
	private float timeRemaining;						//TIME REMAINING AFTER CROSSING THE FINISH LINE
	private int timeBonus;								//CONVERT TIME REMAINING TO WARBUCKS
	private int killBonus;								//KILL BONUS FROM DESTROYING OBJECTS
	//************************************
	
	
	//***********************************
	//SCORING DATA
	private static int sfx;								//SFX VALUES 0-9
	private static int music;							//MUSIC VALUES 0-9
	private int quality;								//QUALITY VALUES 0-9 (NO CONCERN WITH SHADERS AND TEXTURES BECAUSE IT IS ALL MOBILE
	//***********************************
	
	//Assigning and checking for level manager instance
	private LevelManager_CSharp(){

	}
	

	/// <summary>
	/// Finds the first manager in the scene on first use and caches it. Returns null when none
	/// exists.
	/// </summary>
	public static LevelManager_CSharp Instance
	{
		get {
			if(instance == null){
				instance = FindObjectOfType( typeof(LevelManager_CSharp) ) as LevelManager_CSharp;
			}
			return instance;
		}
	}
	
	//Awake assign the global default values for Music, Sfx, and Quality
	
	//ONLY CALLED ONCE IN THE BEGINNING
	void Awake(){
		// These defaults last only until a level loads. OnLevelWasLoaded then reloads the unlocked
		// count from PlayerPrefs.
		unlockedphases =1;
		quality = 0;
		sfx = 1;
		music = 1;
		shotNumber = 0;
	}
	
	//*********************************
	//CALLED DURING LEVEL LOAD AS AN OBSERVER 
	void OnLevelWasLoaded(int tempLevel){

		// Needs a child named "Fade". Without it FindChild returns null and this line throws.
		globalFade = transform.FindChild("Fade").transform.GetComponent<Screenfadeinout_CSharp>();	//GET THE FADE SCRIPT FIRST
		globalFade.StartFadeIn();																	//ALWAYS CALL FADE IN
		// Reads 0 when the key was never saved.
		unlockedphases	= PlayerPrefs.GetInt("NumberOfUnlockedPhases");								//GET THE UNLOCKED PHASES

		//GET PRESENT INDEX
		//IF LEVEL ISNT A SPLASH OR MAIN MENU SCREEN
		//SET UP LEVEL MANAGER
		presentLevelIndex = tempLevel;
		killBonus = 0;

		//*********************
		if(presentLevelIndex>5){
			// Scene indices above 5 are race phases. 6 to 8 are bridge and 9 upward are sewer.
			RenderSettings.fog =true;
			RenderSettings.fogMode = FogMode.ExponentialSquared;

			RenderSettings.ambientLight = new Color(0.75f,0.75f,0.75f,1);
											
			if(presentLevelIndex<9){
				// Scene 7 gives "Bridge Phase 2".
				phaseName = "Bridge Phase " + (presentLevelIndex-5);
				
				RenderSettings.fogColor = new Color(0.243f,0.243f,0.243f,1);
				RenderSettings.fogDensity = 0.0015f;
				RenderSettings.fogStartDistance = 650f;
				RenderSettings.fogEndDistance = 1000f;
			}
			
			else if(presentLevelIndex>=9){
				// Scene 9 gives "Sewer Phase 1".
				phaseName = "Sewer Phase " + (presentLevelIndex-8);
				
				RenderSettings.fogColor = new Color(0.196f ,0.235f, 0.106f,1);
				RenderSettings.fogDensity = 0.002f;
				RenderSettings.fogStartDistance =500f;
				RenderSettings.fogEndDistance = 1000f;
			}
			
			
			// The phase name is also the PlayerPrefs key of the best score, and a missing key
			// reads as 0.
			phaseRecord	=	PlayerPrefs.GetInt(phaseName);
			
			// The unlocked count only rises here. Entering scene 8 stores at least 6.
			if(unlockedphases<(presentLevelIndex-2)){
				unlockedphases = presentLevelIndex-2;
				PlayerPrefs.SetInt("NumberOfUnlockedPhases",unlockedphases);
			}
				

			// Race phases wait for LevelStarted; menu scenes count as already started.
			bLevelHasStarted = false;

			bIstutorialPhase = false;
			print (phaseName + "\t" + unlockedphases + "\t\t" + presentLevelIndex);
		}


		//NO FOG FOR MAIN MENU AND SPLASH SCREEN

		else if(presentLevelIndex<3){
			// Scenes 0 to 2 are the splash and menu screens, with fog off.
			RenderSettings.fog =false;
			
			bLevelHasStarted = true;
			bIstutorialPhase = false;
		}		
		

		//HOLY SHIT THIS IS TUTORIALS!!!!

		//SET UP TUTORIALS FOG FOLLOWING FIRST AND SECOND PHASE' FOGS
		
		else if(presentLevelIndex>=3 && presentLevelIndex<=5){
			// Tutorial scenes 3 to 5 reuse the bridge fog and ambient values exactly.
			RenderSettings.fog =true;
			
			//GO BACK TO FIRST PHASE FOG
			
			RenderSettings.fogColor = new Color(0.243f,0.243f,0.243f,1);
			RenderSettings.fogDensity = 0.0015f;
			RenderSettings.fogStartDistance = 650f;
			RenderSettings.fogEndDistance = 1000f;
			
			
			RenderSettings.ambientLight = new Color(0.75f,0.75f,0.75f,1);
			
			bIstutorialPhase = true;
			bLevelHasStarted = false;
			phaseName = "Tutorial Phase " + (presentLevelIndex-2);
			
			phaseRecord	=	PlayerPrefs.GetInt(phaseName);	
			
			// Entering scene 4 ("Tutorial Phase 2") stores at least 2 unlocked.
			if(unlockedphases<(presentLevelIndex-2)){
				unlockedphases = presentLevelIndex-2;
				PlayerPrefs.SetInt("NumberOfUnlockedPhases",unlockedphases);
			}

		}
		
		else{
			bIstutorialPhase = false;
		}
		
		
		
		
		
		
	}
	//********************************
	
	
	//********************************
	//DEBUGGING TOOL OBSERVER
	public void OnMenuLoad(){
		// Acts only in scene 2, the menu. It counts phases whose saved record meets their unlock
		// cost and raises the stored unlocked count, never lowering it.
		string temp = " ";
		bool unlockNow = false;
		int points = 0;
		// Starts at 1 so the first phase always counts as unlocked.
		int count = 1;
		
		
		if(presentLevelIndex==2){
			for(int i=0; i<Menu_GUI_Animation_CSharp.Instance.GetTotalPhases();i++){
				
				// Menu index 0-2 is Tutorial 1-3, 3-5 is Bridge 1-3, and 6 upward is Sewer 1
				// upward.
				if(i<6 && i>2){
					temp = "Bridge Phase " + (i-2);
					unlockNow = true;
				}
				else if(i>=6){
					temp = "Sewer Phase " + (i-5);
					unlockNow = true;
				}
				else if(i<=2){
					temp = "Tutorial Phase " + (i+1);
					unlockNow = true;
				}
				
				
				if(PlayerPrefs.HasKey(temp) && unlockNow){
					points = PlayerPrefs.GetInt(temp);
					
					// Adding 3 turns a menu index into the matching scene index, so
					// phaseUnlockWarBucks needs at least total phases + 3 entries.
					if(points>=phaseUnlockWarBucks[i+3]){
						count++;
					}
				}
			}
			
			if(unlockedphases<=count){
				unlockedphases = count;
				PlayerPrefs.SetInt("NumberOfUnlockedPhases",unlockedphases);
			}
		}
	}
	//********************************
	void Start(){
		//FORCE FIRST QUALITY LEVEL
		SetQuality(0);
		// Forces the first entry of the project's quality list to match SetQuality(0).
		QualitySettings.SetQualityLevel(0);
		// Fetched here too because OnLevelWasLoaded does not run for the scene the game starts in.
		globalFade = transform.FindChild("Fade").transform.GetComponent<Screenfadeinout_CSharp>();
		
		bIsPaused = false;
		bIsPhaseEnd = false;
		bIsPhaseStart = false;
		
		bIsTimeOut = false;
		bIsDead = false;
		bSingleShot = true;
	}

	
	//CHECK IF LEVEL IS LOADING
	//IF LOADING
	//	START FADING IN ANIMATION FIRST AND THEN LOAD NEXT LEVEL
	
	private void CheckForLevelLoad(){
		// The flag is cleared first, so each IsLoadingLevel call starts exactly one fade out.
		if(bIsLoadingLevel){
			bIsLoadingLevel = false;
			globalFade.StartFadeOut();
		}
	}
	
	//CHECK IF LEVEL IS LOADING
	void Update () {
		CheckForLevelLoad();
	}
	
	//*********************************************
	//SET UP TOTAL WARBUCKS
	void TotalWarBucks(){
		// For example, a 120 time bonus plus a 30 kill bonus gives 150.
		phaseWarBucks = timeBonus + killBonus;
	}
	
	//*********************************************
	//SETS TIMER
	public void Timer(bool bTemp){
		bIsTimeOut = bTemp;
	}
	
	//GET END OF PHASE SCORING DATA
	public int GetPhaseWarbucks(){
		// Recomputed on every read so bonuses set later are included.
		TotalWarBucks();
		return phaseWarBucks;
	}
	
	public int GetPhaseRecord(){
		return phaseRecord;
	}
	
	public float GetPhaseTime(){
		return phaseTime;
	}
	//***************************************************
	
	//***************************************************
	//PAUSE GAME AND TURN ON PAUSE GAME MENU
	public bool GetPause(){
		return bIsPaused;
	}
	
	public void SetPause(bool bTemp){
		bIsPaused = bTemp;
	}
	
	//CHECK TIME OUT BOOLEAN
	public bool IsTimeOut(){
		return bIsTimeOut;
	}
	
	//CHECK DEAD BOOLEAN
	public void Dead(bool bTemp){
		bIsDead = bTemp;
	}
	
	public bool IsDead(){
		return bIsDead;
	}
	
	//PING IS LODING LEVEL TO TRUE TO START UP THE FADE OUT EFFECT
	public void IsLoadingLevel(){
		bIsLoadingLevel = true;
	}
	
	//CHECK WHETHER LEVEL HAS STARTED or WHETHER START HAS BEGUN.
	public bool GetLevelStart(){
		return bLevelHasStarted;
	}
	
	public void LevelStarted(){
		bLevelHasStarted = true;
	}
	//*****************************************************
	
	//*****************************************************
	//PHASE END DATA
	public bool GetPhaseEnd(){
		return bIsPhaseEnd; 
	}
	
	public void SetPhaseEnd(bool bTemp){
		bIsPhaseEnd = bTemp;
	}
	//*****************************************************
	
	
	//CHECK TIME IS ZERO BEFORE FREEEZING TIME. ELSE ITS ALREADY FROZEN BRAT SO DONT DO FUCK ALL.
	//FREEZE TIME
	public void FreezeTime(){
		// Scale 0 stops deltaTime-driven motion and physics steps. Real time keeps running.
		if(Time.timeScale!=0)
			Time.timeScale = 0;
	}
	
	//UNFREEZE TIME
	public void UnFreezeTime(){
		// Always restores a scale of exactly 1, whatever scale was set before freezing.
		if(Time.timeScale!=1)
			Time.timeScale = 1;
	}
	
	
	//*****************************************************
	//TIME REMAINING MANAGEMENT
	public float GetTimeRemaining(){
		return timeRemaining;
	}
	
	public void SetTimeRemaining(float tempTime){
		timeRemaining = tempTime;
	}
	//*****************************************************
	
	//TIME BONUS MANAGEMENT
	public void SetTimeBonus(int tempTimeBonus){
		timeBonus = tempTimeBonus;
	}
	
	public int GetTimeBonus(){
		return timeBonus;
	}
	
	//KILL BONUS MANAGEMENT
	public int GetKillBonus(){
		return killBonus;
	}

	public void SetKillBonus(int tempKillBonus){
		killBonus = tempKillBonus;
	}
	
	//*****************************************************
	//COMPARING NEW SCORE TO OLD PLAYER PREFS SCORE
	public bool CompareScores(){
		// Saves only on a strictly higher score, so a tie returns false. With no saved key the old
		// value reads 0.
		TotalWarBucks();
		if(phaseWarBucks>PlayerPrefs.GetInt(phaseName)){
			//SET NEW RECORD
			PlayerPrefs.SetInt(phaseName,phaseWarBucks);
			phaseRecord	=	PlayerPrefs.GetInt(phaseName);	
			return true;			
		}
		else{
			return false;
		}
	}
	
	
	
	//*****************************************************
	//LION STREETS AND EVE BEHIND THE SPACE WARBUCKS NEEDED TO UNLOCK
	public int NeedWarBucks(){					
		// Indexed by the current scene index, the same slots OnMenuLoad reaches with menu index +
		// 3.
		presentLevelIndex = Application.loadedLevel;
		return phaseUnlockWarBucks[presentLevelIndex];
	}


	//MENU CLICK BUTTON TO UNLOCK
	public int MenuNeedWarBucks(){
		return phaseUnlockWarBucks[Menu_GUI_Animation_CSharp.Instance.GetPhaseIndex()+3];
	}
	
	//***************************************************
	//GET NUMBER OF PHASE
	public int GetUnlockedPhases(){
		// Returns 0 when no count was ever saved. Otherwise it also refreshes the cached field.
		if(PlayerPrefs.HasKey("NumberOfUnlockedPhases")){
			unlockedphases = PlayerPrefs.GetInt("NumberOfUnlockedPhases");
			return unlockedphases;
		}
		else
			return 0;
	}
	
	//CHECK WHETHER PHASE HAS STARTED
	public void SetPhaseStart(bool bTemp){
		bIsPhaseStart = bTemp;
	}
	
	public bool GetPhaseStart(){
		return bIsPhaseStart;
	}
	
	//GET PHASE NAME
	public string GetPhaseName(){
		return phaseName;
	}
	
	//***************************************************
	//GET ANY PHASE RECORD. RETURN ZERO IF NO KEY WAS FOUND
	public int GetAnyPhaseRecord(int phaseIndex){
		// Uses the same menu-index to key mapping as OnMenuLoad. Returns 0 for a phase with no
		// saved record.
		int phasePoints = 0;
		string tempPhaseName = " ";
		
		if(phaseIndex<6 && phaseIndex>2){
			tempPhaseName = "Bridge Phase " + (phaseIndex-2);
		}
		
		else if(phaseIndex>=6){
			tempPhaseName = "Sewer Phase " + (phaseIndex-5);
		}
		
		else if(phaseIndex <=2){
			tempPhaseName = "Tutorial Phase " + (phaseIndex+1);
		}
		
		if(PlayerPrefs.HasKey(tempPhaseName)){
			phasePoints = PlayerPrefs.GetInt(tempPhaseName);
			return phasePoints;
		}
		else
			return 0;
		
	}
	//***************************************************
	
	//RETURNS WHETHER LEVEL IS IN A TUTORIAL OR NOT
	public bool IsTutorialPhase(){
		return bIstutorialPhase;
	}
	
	//GET SFX VALUES
	public int GetSFX(){
		return sfx;
	}
	
	public void SetSFX(int temp){
		// Moves only one step toward the target per call. With sfx at 1, SetSFX(5) leaves it at 2.
		if(temp>sfx)
			sfx++;
		else if(temp<sfx)
			sfx--;
	}
	
	//GET MUSIC VALUES
	public int GetMusic(){
		return music;
	}
	
	public void SetMusic(int temp){
		// Steps by one toward the target like SetSFX.
		if(temp>music)
			music++;
		else if(temp<music)
			music--;
	}
	
	//GET QUALITY VALUES
	public int GetQuality(){
		return quality;
	}
	
	//SET QUALITY LEVELS
	//Quality 0 - RegardTheFrameRate
	//Quality 1 - ScrewTheFrameRate
	//Quality 2 - AmIGonnaFail?
	//Quality 3 - I'mNoob
	public void SetQuality(int tempQ){
		// Any quality other than 0, 1 or 2 falls through to 33 fps.
		quality = tempQ;
		
		
		//FIXED FRAMERATE FOR EACH QUALITY LEVEL
		//*************************************************
		if(quality ==0){
			frameRate = 37;

		}
		
		else if(quality ==1){
			frameRate = 33;

		}
		
		else if(quality ==2){
			frameRate = 25;

		}
		
		else{
			frameRate = 33;
			
		}
		// Caps the frame rate; game time still follows real time on a device that renders slower.
		Application.targetFrameRate = frameRate;
		//***************************************************
	}

	//*************************************************
	//GET NUMBER OF PHASES
	public int GetPhases(){
		return nPhases;
	}
	
	//SET UP NUMBER OF PHASES--> Could use with tutorials to factor
	public void SetPhases(int phasesTemp){
		// Static, so the value is shared by every manager and survives scene loads.
		nPhases = phasesTemp;
	}
	
	
	//*************************************************
	
	//FOR LEVEL MANAGEMENT
	public int GetLevelEndIndex(int currIndex){
		// 0 selects the bridge; every other value selects the sewer.
		if(currIndex==0){
			return bridgeEndIndex;
		}
			return sewerEndIndex;

	}
	
	public int GetLevelStartIndex(int currIndex){
		if(currIndex == 0){
			return bridgeStartIndex;
		}
		return sewerStartIndex;
	
	}
}
