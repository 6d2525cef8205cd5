using UnityEngine;

// HUD Touch Master Class
public class HUD_TouchMaster_CSharp : MonoBehaviour {
	
	// constants
	private const float onTouchAlpha = 0.8f;
	
	// for swiping
	private const float maxSwipeDistance = 400f;
	private const float maxSwipeTime = 0.6f;
	private const float minSwipeDistance = 100f;
	
	// for rocket firing
	private const float maxHoverDistance = 1f;
	
	// HUD type
	public bool bBrakeHUD;
	public bool bBoostHUD;
	public bool bSecWeaponHUD;
	public bool bPriWeaponHUD;
	public bool bPauseHUD;
	public bool bResumeHUD;
	public bool bRestartHUD;
	public bool bMainHUD;
	
	public bool bMusicHUD;
	public bool bSFXHUD;
	
	public bool bNextPhase;
	public bool bPhaseEndRestart;
	public bool bPhaseEndMenu;
	
	private Color alpha;
	
	private bool bIsTouch;
	private int fingerID;
	private Vector2 touchBeginPosition;
	private Vector2 deltaTouchPosition;
	
	private float targetSwipeSpeed;
	private float swipeSpeed;
	
	private Touch currTouch;
	
	private bool bCouldBeSwipe;
	
	private float startTime;
	
	private bool bIsPaused;
	private int music;
	private int sfx;
	
	private BikeController_CSharp bikeSingleton;
	private LevelManager_CSharp lvlMgrSingleton;
	
	private AudioHolder_CSharp audioHolderScript;
	
	
	// Use this for initialization
	void Start () {
		
		bikeSingleton = BikeController_CSharp.Instance;
		lvlMgrSingleton = LevelManager_CSharp.Instance;
		audioHolderScript = AudioHolder_CSharp.Instance;
		
		alpha = guiTexture.color;
		alpha.a = 0f;
		
		bIsTouch = false;
		targetSwipeSpeed = 20f;
		
		bCouldBeSwipe = false;
		
		currTouch = new Touch();
		
		fingerID = 0;
		bIsPaused = false;
		
		// after OL - select level screen - 140314
		DefaultTouchSystem();
		
		// music - sfx init
		if(bMusicHUD || bSFXHUD){
			music = lvlMgrSingleton.GetMusic();
			sfx = lvlMgrSingleton.GetSFX();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// check for touch input
		CheckForTouch();
		
	}
	
	// Touch Master Function for checking touch
	private void CheckForTouch(){
		
		// if no input
		if(Input.touches.Length <= 0){
			bIsTouch = false;
			bCouldBeSwipe = false;
			
			// With no touches the lock ray is cast with false every frame, clearing any pending
			// lock.
			Lock_CSharp.Instance.CastLockRay(Vector3.zero, false);		// glitch: tap on screen backfires if no check here
			
		}else{
			
			// Every touch runs through all of this, so one button reacts to any finger on it, and
			// a finger off the button resets its highlight.
			for (int i=0; i<Input.touchCount; i++) {
				
				currTouch = Input.GetTouch(i);
			
				bIsTouch = true;					// input
				
				// check touch positions
				CheckTouchPosition();
				
				// if touch is on HUD
				if(guiTexture.HitTest(currTouch.position)){
					
					// begin touch phase
					if(currTouch.phase == TouchPhase.Began){
						
						// click accessory sound for pause
						if(lvlMgrSingleton.GetPause() || lvlMgrSingleton.IsTimeOut() || lvlMgrSingleton.IsDead()){
							audioHolderScript.GUITouch();
						}
						
					// end touch phase	
					}else if(currTouch.phase == TouchPhase.Ended){
						
						// Pause buttons
						// pause and resume functionality
						if(bPauseHUD){
							bIsPaused = true;
							lvlMgrSingleton.FreezeTime();
							
							lvlMgrSingleton.SetPause(bIsPaused);
							
							// hide GUITexture_CSharp (Pause settings)
							GUITex_CSharp.Instance.DeactivateHUD();
						}
						
						if(bResumeHUD){
							bIsPaused = false;
							lvlMgrSingleton.UnFreezeTime();
							
							lvlMgrSingleton.SetPause(bIsPaused);
							
							// show Settings
							GUITex_CSharp.Instance.ActivateHUD();
						}
						
						// pause options
						if(lvlMgrSingleton.GetPause()){
	
							if(bRestartHUD){
								bIsPaused = false;
								lvlMgrSingleton.UnFreezeTime();
								
								lvlMgrSingleton.SetPause(bIsPaused);
								
								Application.LoadLevel(Application.loadedLevel);
							}
							
							// Music
							if(bMusicHUD){
								// Music and sfx are 0 or 1 toggles; any other value from the level
								// manager is left as is and saved back unchanged.
								if(music == 0){
									music++;
									
									guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0.7f);
								}else if(music == 1){
									music--;
									
									guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0f);
								}
								
								lvlMgrSingleton.SetMusic(music);
							}
							
							// SFX
							if(bSFXHUD){
								if(sfx == 0){
									sfx++;
									
									guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0.7f);
								}else if(sfx == 1){
									sfx--;
									
									guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0f);
								}
								
								lvlMgrSingleton.SetSFX(sfx);
							}
							
							// exit to menu
							if(bMainHUD){
								bIsPaused = false;
								lvlMgrSingleton.UnFreezeTime();
								
								lvlMgrSingleton.SetPause(bIsPaused);
								
								// Scene index 2 is used as the main menu here and in the other
								// menu exits.
								Application.LoadLevel ( 2 );
							}
						}
						
						// level dead - restart option
						if(lvlMgrSingleton.IsTimeOut() || lvlMgrSingleton.IsDead()){
							if(bRestartHUD){
								bIsPaused = false;
								lvlMgrSingleton.UnFreezeTime();
								
								lvlMgrSingleton.Timer(false);
								lvlMgrSingleton.Dead(false);
								
								Application.LoadLevel(Application.loadedLevel);
							}
							
							// exit to menu
							if(bMainHUD){
								bIsPaused = false;
								lvlMgrSingleton.UnFreezeTime();
								
								lvlMgrSingleton.Timer(false);
								lvlMgrSingleton.Dead(false);
								
								Application.LoadLevel ( 2 );
							}
						}
						
						// level complete prompt
						if(lvlMgrSingleton.GetPhaseEnd()){
							
							// go to the next phase
							if(bNextPhase && guiTexture.enabled){
								// Also needs the button enabled, so a hidden next button cannot be
								// tapped through.
								int lvlNum = Application.loadedLevel;
								
								// Scene index must stay under the phase count plus 3, so the last
								// phase never loads a scene past the final phase.
								if(lvlNum < (lvlMgrSingleton.GetPhases() + 3)){
									lvlMgrSingleton.SetPhaseEnd(false);
									lvlMgrSingleton.UnFreezeTime();
									Application.LoadLevel(++lvlNum);
								}
							}
							
							// restart current phase
							if(bPhaseEndRestart){
								lvlMgrSingleton.SetPhaseEnd(false);
								lvlMgrSingleton.UnFreezeTime();
								Application.LoadLevel(Application.loadedLevel);
							}
							
							// exit to menu
							if(bPhaseEndMenu){
								lvlMgrSingleton.SetPhaseEnd(false);
								lvlMgrSingleton.UnFreezeTime();
								Application.LoadLevel(2);
							}
						}
						
						// Default touch system should be OUTSIDE All HudTouch Master Class Use cases
						DefaultTouchSystem();
						
					}else if(currTouch.phase == TouchPhase.Canceled){
						// case if counted as finger is dragged outside the touch
						
						// cancel touch - revert to default system
						DefaultTouchSystem();
					}
					
				// else not HUD button
				}
				else {
					
					// Do not apply the default touch system here: Brake, Boost, Weapon swapping
				
					// Brake functionality
					if(bBrakeHUD){
				
						if(currTouch.phase == TouchPhase.Began){
					
							touchBeginPosition = currTouch.position;
							startTime = Time.time;
							bCouldBeSwipe = true;
							
							// Locked onto Enemy Targets from here instead
							Lock_CSharp.Instance.CastLockRay(currTouch.position, true);
							
							// The finger id saved at start makes only that finger's movement count
							// as its swipe.
							fingerID = currTouch.fingerId;
						
						}
						
						// SWIPE is detected
						if(currTouch.phase == TouchPhase.Moved) {
							
							// set a false flag
							if(Mathf.Abs(currTouch.position.y - touchBeginPosition.y) > maxSwipeDistance){
								// A vertical move past 400 pixels cancels the swipe for the rest
								// of this touch.
								bCouldBeSwipe = false;
							}else{
						
								// get touch time duration
								float timeDuration = (Time.time - startTime);
						
								// get abs value of swipe
								float swipeValue = Mathf.Abs(currTouch.position.y - touchBeginPosition.y);
						
								// swipe checking
								if(bCouldBeSwipe && (timeDuration < maxSwipeTime) && (swipeValue > minSwipeDistance) && (currTouch.fingerId == fingerID)) {
							
									// Sign of the vertical move: up gives 1, down gives -1.
									int swipeDirection = Mathf.RoundToInt(Mathf.Sign(currTouch.position.y - touchBeginPosition.y));
							
									// invoke StrafeMode based on swipe position
									bikeSingleton.StrafeMode(swipeDirection);
							
									// Tutorials - used to execute swiping tutorial and turn off once executed
									if(lvlMgrSingleton.IsTutorialPhase() && Tutorials_CSharp.Instance.bSwipe){
										Tutorials_CSharp.Instance.StopTutorial();
									}
						
									// Only once per swipe
									bCouldBeSwipe = false;
									
								}
							}
							
						}else if(currTouch.phase == TouchPhase.Ended){
							
							// Level Start For PC - Hold down and released within level - game starts
							if(lvlMgrSingleton.GetPhaseStart()){
								lvlMgrSingleton.LevelStarted();
								
								lvlMgrSingleton.UnFreezeTime();
					
								// boolean set appropriately
								lvlMgrSingleton.SetPhaseStart(false);
							}
							
							// get touch time duration
							float timeDuration = (Time.time - startTime);
						
							// get abs value of swipe
							float swipeValue = Mathf.Abs(currTouch.position.y - touchBeginPosition.y);
							
							// swipe checking
							if(bCouldBeSwipe && (timeDuration < maxSwipeTime) && (swipeValue > minSwipeDistance) && (currTouch.fingerId == fingerID)) {
							
								int swipeDirection = Mathf.RoundToInt(Mathf.Sign(currTouch.position.y - touchBeginPosition.y));
							
								// invoke StrafeMode based on swipe position
								bikeSingleton.StrafeMode(swipeDirection);
							
								// Tutorials - used to execute swiping tutorial and turn off once executed
								if(lvlMgrSingleton.IsTutorialPhase() && Tutorials_CSharp.Instance.bSwipe){
									Tutorials_CSharp.Instance.StopTutorial();
								}
						
								// Only once per swipe
								bCouldBeSwipe = false;
								
							}
							
						}
					}
				}
	
			}
		}
	}
	
	// default Touch System for touch
	private void DefaultTouchSystem(){
		
		// reset all values
		bIsTouch = false;
		
		// Hidden alpha for the buttons below that copy this colour.
		alpha.a = 0f;
		
		if(bBrakeHUD){
			// extra
			alpha = ((transform.parent).transform.FindChild("HUD_BrakeButtonHighlight")).transform.guiTexture.color;
			alpha.a = 0f;
			((transform.parent).transform.FindChild("HUD_BrakeButtonHighlight")).transform.guiTexture.color = alpha;
			
			bikeSingleton.AccelerationMode();
		}
		
		if(bBoostHUD){
			guiTexture.color = alpha;
			bikeSingleton.BoostMode(false);
		}

		if(bSecWeaponHUD){
			// extra
			alpha = ((transform.parent).transform.FindChild("HUD_SecondaryWeaponButtonHighlight")).transform.guiTexture.color;
			alpha.a = 0f;
			((transform.parent).transform.FindChild("HUD_SecondaryWeaponButtonHighlight")).transform.guiTexture.color = alpha;
		}
		
		// primary weapons changes
		if(bPriWeaponHUD){
			// extra
			alpha = ((transform.parent).transform.FindChild("HUD_PrimaryWeaponButtonHighlight")).transform.guiTexture.color;
			alpha.a = 0f;
			((transform.parent).transform.FindChild("HUD_PrimaryWeaponButtonHighlight")).transform.guiTexture.color = alpha;
		}
		
		if(bResumeHUD){
			guiTexture.color = alpha;
		}
		
		if(bRestartHUD){
			guiTexture.color = alpha;
		}
		
		if(bMainHUD){
			guiTexture.color = alpha;
		}
		
		if(bMusicHUD){
			// Music value 0 shows the button at 0.7 alpha, 1 hides it, matching the toggle in the
			// release handler.
			if(lvlMgrSingleton.GetMusic() == 0){
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0.7f);
			}else{
				guiTexture.color = alpha;
			}
		}
		
		if(bSFXHUD){
			if(lvlMgrSingleton.GetSFX() == 0){
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,  guiTexture.color.b, 0.7f);
			}else{
				guiTexture.color = alpha;
			}
		}
		
		if(bNextPhase){
			guiTexture.color = alpha;
		}
		
		if(bPhaseEndRestart){
			guiTexture.color = alpha;
		}
		
		if(bPhaseEndMenu){
			guiTexture.color = alpha;
		}
	}
	
	// evaluates whether the Touch is within bounds of the HUD (check for only TouchInput)
	private void CheckTouchPosition(){
		if(bIsTouch){
			if(guiTexture.HitTest(currTouch.position)){
				// Set first so buttons that copy alpha straight to their own texture use the
				// pressed value.
				alpha.a = onTouchAlpha;
				
				if(bBrakeHUD){
					
					// extra peice of code
					alpha = ((transform.parent).transform.FindChild("HUD_BrakeButtonHighlight")).transform.guiTexture.color;
					alpha.a = onTouchAlpha;
					((transform.parent).transform.FindChild("HUD_BrakeButtonHighlight")).transform.guiTexture.color = alpha;
					
					// Tutorial
					if(lvlMgrSingleton.IsTutorialPhase()){
						if(Tutorials_CSharp.Instance.bMP || Tutorials_CSharp.Instance.bBrakeExplain){
							Tutorials_CSharp.Instance.StopTutorial();
						}
					}
					
					// Called every frame the finger stays on the button, so braking lasts only
					// while held.
					bikeSingleton.BrakeMode();
				}
				
				if(bBoostHUD){
					guiTexture.color = alpha;
					bikeSingleton.BoostMode(true);
				}
				
				if(bSecWeaponHUD){
					
					// extra peice of code
					alpha = ((transform.parent).transform.FindChild("HUD_SecondaryWeaponButtonHighlight")).transform.guiTexture.color;
					alpha.a = onTouchAlpha;
					((transform.parent).transform.FindChild("HUD_SecondaryWeaponButtonHighlight")).transform.guiTexture.color = alpha;
					
					// Tutorial
					if(lvlMgrSingleton.IsTutorialPhase() && Tutorials_CSharp.Instance.bRocket){
						Tutorials_CSharp.Instance.StopTutorial();
					}
					
					bikeSingleton.ActivateRLauncher();
				}
				
				if(bPriWeaponHUD){
					
					// extra peice of code
					alpha = ((transform.parent).transform.FindChild("HUD_PrimaryWeaponButtonHighlight")).transform.guiTexture.color;
					alpha.a = onTouchAlpha;
					((transform.parent).transform.FindChild("HUD_PrimaryWeaponButtonHighlight")).transform.guiTexture.color = alpha;
					
					Lock_CSharp.Instance.FireMode(true);
				}
				
				if(bResumeHUD){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
				
				if(bRestartHUD){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
				
				if(bMainHUD){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
		
				if(bNextPhase){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
				
				if(bPhaseEndRestart){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
				
				if(bPhaseEndMenu){
					alpha.a = onTouchAlpha;
					guiTexture.color = alpha;
				}
				
			// outside HitTest	
			}else{
				DefaultTouchSystem();
			}
		}
	}
	
}
