/*
 * Drives a screen-space HUD built from legacy GUITexture and GUIText children of this object.
 * Start finds every child by name, reads the starting health, sizes the layout from the current
 * screen and shows the in-game buttons. Each Update recalibrates when the screen width changes,
 * runs the kill-banner timer, animates the health and boost bars, and shows or hides the pause,
 * level-end, death and phase-start screens from flags read off the level manager. Other scripts
 * push state in through SetBoost, ShowCombo, Danger and the HUD and pause-button toggles.
 * Calibrate must run after the screen size is read, since every rectangle is a fraction of it.
 */
using UnityEngine;

/// <summary>
/// One instance is expected in the scene, reached through Instance; every layout value is
/// recomputed from the screen size rather than stored in the scene.
/// </summary>
public class GUITex_CSharp : MonoBehaviour {
	/// <summary>
	/// Cache for Instance, filled on first access.
	/// </summary>
	private static GUITex_CSharp instance;
	/// <summary>
	/// Searches the scene with FindObjectOfType only while the cache is null, so the first caller
	/// pays for the search. It returns null if no such component exists in the loaded scene.
	/// </summary>
	public static GUITex_CSharp Instance {
		get {
			if (instance == null) {
				instance = GameObject.FindObjectOfType(typeof(GUITex_CSharp)) as GUITex_CSharp;
			}
			return instance;
		}
	}
	
	public int health = 100;
	
	
	/// <summary>
	/// SmoothDamp velocity for the health bar, kept across frames so the damping carries from one
	/// frame to the next.
	/// </summary>
	private float healthVelocity;
	private Vector2 layoutTexSize;
	
	/// <summary>
	/// Seconds of real time after the level-end screen opens before the record text swaps from the
	/// starting record to the manager's current record.
	/// </summary>
	private const float recordUpdateDelay = 2.0f;
	// HUD REFERENCES
	private	Transform gui_Layout_Base;
	private Vector2 healthGUISize;
	/// <summary>
	/// Health value currently drawn, eased toward tempHealth; the bar width is healthGUISize.x
	/// scaled by this over 100.
	/// </summary>
	private float GUIHealth;
	/// <summary>
	/// Target health for the bar, read from the bike at the end of each Update and at Start.
	/// </summary>
	private float tempHealth;
	/// <summary>
	/// Public offset that lowers the whole overlay: Calibrate places this object at viewport y = 1
	/// - deltaHeight, and every child rectangle hangs below that anchor.
	/// </summary>
	public float deltaHeight;
	private Transform gui_Health;
	private Vector2 healthBar_Offset;
	private Transform gui_Timer_Text;
	private Transform gui_PointSystem_Text;
	private Vector2 timerOffset;
	private Vector2 pointSystemOffset;
	private int tnmFontSize;
	private Transform gui_BoostBar;
	private Vector2 boostGUISize;
	private Vector2 boostOffset;
	/// <summary>
	/// Boost fill from 0 to 100 that sets the boost bar height; it may dip below 0 while draining
	/// because the drain target is zeroBoost.
	/// </summary>
	private float presentBoost;
	/// <summary>
	/// Drain and recharge targets sit 10 units past the 0 and 100 ends so SmoothDamp actually
	/// crosses them instead of slowing to a stop just short.
	/// </summary>
	private float zeroBoost;
	private float fullBoost;
	/// <summary>
	/// True while boost is being applied; set only through SetBoost and passed to the fang scripts
	/// every frame.
	/// </summary>
	private bool bBoost;
	/// <summary>
	/// False means the bar is recharging; BoostOn refills only while this is false and boost is
	/// off.
	/// </summary>
	private bool bCanBoost;
	/// <summary>
	/// Set once boost runs out while held; SetBoost then refuses boost until BoostOn has refilled
	/// to 100 and cleared it.
	/// </summary>
	private bool bReachedMaxBoost;
	private Color presentColor;
	private Color offBoostColor;
	private Color onBoostColor;
	private BikeController_CSharp bikeSingleton;
	private LevelManager_CSharp lvlMgrSingleton;
	
	//OUT OF TIME
	private Transform outOfTime;
	private Vector2 outOfTimeOffset;
	private Vector2 outOfTimeGUISize;
	
	// PAUSE MENU
	private Transform gui_PauseMenu;
	private Transform gui_PauseMenuButtons;
	
	// END LEVEL SCREEN
	private Transform gui_LevelEnd;
	private Transform gui_LevelEndHighlight;
	public Texture2D gui_Congrats;
	public Texture2D gui_LastLevelEnd;
	private Vector2 levelEndHighlightOffset;
	private Vector2 levelEndHighlightSize;
	private Transform gui_TimeBonus_Text;
	private Vector2 timeBonusOffset;
	private Transform gui_KillBonus_Text;
	private Vector2 killBonusOffset;
	private Transform gui_PhaseWarBucks_Text;
	private Vector2 warbucksOffset;	
	private Transform gui_PhaseRecord_text;
	private Vector2 recordOffset;
	/// <summary>
	/// Real-time stamp taken when the level-end screen first opens; compared against
	/// recordUpdateDelay.
	/// </summary>
	private float recordDelayTimer;
	
	// additional GUI ending stuffs
	private int startPhaseRecord;
	private int currWarbucks;
	
	private Transform gui_NewRecordStars;
	private Vector2 starOffset;
	private Vector2 starGUISize;
	
	private Transform gui_NewPhaseUnlocked;
	private Vector2 unlockOffset;
	private Vector2 unlockSize;
	
	private Transform gui_buttonLocked;
	
	// START MENU
	private Transform gui_StartMenu;
	private Transform gui_PhaseName_Text;
	private Transform gui_UnlockWarBucks_Text;
	private Vector2 phaseNameOffset;
	private Vector2 startWarBucksOffset;
	
	// MAP REFERENCES
	private Transform gui_ProgressLine;
	private Transform gui_PlayerPosition;
	private Transform gui_PositionHighlight;
	private Vector2 progressLineOffset;
	private Vector2 progressLineSize;
	private Vector2 playerOffset;
	private Vector2 playerSize;
	private Vector2 playerHighlightOffset;
	private Vector2 playerHighlightSize;
	
	// KILL LAYOUT
	private Transform gui_Combo;
	private Vector2 comboOffset;
	private Vector2 comboSize;
	
	public Texture2D blank;
	public Texture2D airKillTex;
	public Texture2D doubleKillTex;
	public Texture2D tripleKillTex;
	
	/// <summary>
	/// Seconds a kill banner stays up; counted in scaled time by KillShowTimer.
	/// </summary>
	private const float killShowTime = 3.5f;
	/// <summary>
	/// While true, Update advances the banner timer.
	/// </summary>
	private bool bShowKillStyle;
	private float timer;
	
	public Texture2D twisterTex;
	
	// BUTTON REFERENCES AND SETUP
	// ACTIVE BUTTONS
	private Transform hud_BoostButton;
	private Vector2 boostButtonSize;
	private Vector2 boostButtonOffset;
	
	private Transform hud_BrakeButton;
	private Transform hud_brakeHighlight;

	private Vector2 brakeButtonSize;
	private Vector2 brakeButtonOffset;
	private Vector2 brakeHighlightSize;
	private Vector2 brakeHighlightOffset;

	private Transform hud_PWeaponButton;
	private Transform hud_PWeaponHighlight;
	private Vector2 pweaponButtonSize;
	private Vector2 pweaponButtonOffset;
	private Vector2 pweaponHighlightSize;
	private Vector2 pweaponHighlightOffset;
	
	private Transform hud_SWeaponButton;
	private Transform hud_SWeaponHighlight;
	private Vector2 sweaponButtonSize;
	private Vector2 sweaponButtonOffset;
	private Vector2 sweaponHighlightSize;
	private Vector2 sweaponHighlightOffset;	
	
	private Transform hud_PauseButton;
	private Vector2 pauseButtonSize;
	private Vector2 pauseButtonOffset;
	
	// PAUSE MENU BUTTONS
	private Transform hud_ResumeButton;
	private Vector2 resumeButtonSize;
	private Vector2 resumeButtonOffset;
	
	private Transform hud_RestartButton;
	private Vector2 restartButtonOffset;
	
	private Transform hud_MusicButton;
	private Vector2 musicButtonSize;
	private Vector2 musicButtonOffset;
	private Vector2 sfxButtonOffset;
	
	private Transform hud_SFXButton;
	
	
	private Transform hud_MenuButton;
	private Vector2 menuButtonSize;
	private Vector2 menuButtonOffset;
	
	// LEVEL END BUTTONS
	private Transform hud_NextPhaseButton;
	
	private Transform hud_PhaseEndRestartButton;
	
	private Transform hud_PhaseEndMenuButton;
	
	private Vector2 levelEndButtonSize;
	private Vector2 nextPhaseButtonOffset;
	private Vector2 phaseEndRestartButtonOffset;
	private Vector2 phaseEndMenuButtonOffset;
	
	// CAUTION
	private Transform gui_Caution;
	private Vector2 cautionOffset;
	private Vector2 cautionSize;
	
	// if screen rotated
	private Vector2 currScreenSize;
	/// <summary>
	/// Width at the last calibration; a change in Screen.width is the only trigger for
	/// recalibrating.
	/// </summary>
	private float prevScreenWidth;
	/// <summary>
	/// Colour used for the low-health blink; only its alpha is changed per frame.
	/// </summary>
	private Color blink;
	
	/// <summary>
	/// Unity creates MonoBehaviours itself, so this is never called from other code.
	/// </summary>
	private GUITex_CSharp() {
	}
	
	/// <summary>
	/// Order matters here: references first, then the screen size, then Calibrate, which reads
	/// both, then ActivateHUD.
	/// </summary>
	void Start () {
		
		bikeSingleton = BikeController_CSharp.Instance;
		lvlMgrSingleton = LevelManager_CSharp.Instance;
		
		// Each child must exist under this object with exactly this name; FindChild returns null
		// for a missing one and the .transform access then throws.
		hud_BoostButton = transform.FindChild ("HUD_BoostButton").transform;
		hud_BrakeButton = transform.FindChild ("HUD_BrakeButton").transform;
		hud_brakeHighlight = transform.FindChild ("HUD_BrakeButtonHighlight").transform;
		hud_PWeaponButton = transform.FindChild ("HUD_PrimaryWeaponButton").transform;
		hud_PWeaponHighlight = transform.FindChild ("HUD_PrimaryWeaponButtonHighlight").transform;
		hud_SWeaponButton = transform.FindChild ("HUD_SecondaryWeaponButton").transform;
		hud_SWeaponHighlight = transform.FindChild ("HUD_SecondaryWeaponButtonHighlight").transform;
		hud_PauseButton = transform.FindChild ("HUD_PauseButton").transform;
		hud_ResumeButton = transform.FindChild ("HUD_ResumeButton").transform;
    	hud_RestartButton = transform.FindChild ("HUD_RestartButton").transform;
    	hud_MenuButton = transform.FindChild ("HUD_GarageButton").transform;
    	hud_MusicButton = transform.FindChild ("HUD_MusicButton").transform;
    	hud_SFXButton = transform.FindChild ("HUD_SFXButton").transform;
    	hud_NextPhaseButton = transform.FindChild ("HUD_NextPhaseButton").transform;
    	hud_PhaseEndRestartButton= transform.FindChild ("HUD_LevelEndRestartPhaseButton").transform;
    	hud_PhaseEndMenuButton= transform.FindChild ("HUD_LevelEndGarageButton").transform;
	    
		gui_Layout_Base = transform.FindChild ("GUI_Layout_Base").transform;
		gui_Health = transform.FindChild ("GUI_HealthBar").transform;
		gui_Timer_Text = transform.FindChild ("GUI_Timer").transform;
		gui_PointSystem_Text = transform.FindChild ("GUI_PointSystem").transform;
		gui_BoostBar = transform.FindChild ("GUI_Boost_Bar").transform;
		gui_PauseMenu = transform.FindChild ("GUI_PauseMenu").transform;
		gui_PauseMenuButtons = transform.FindChild ("GUI_PauseMenuButtons").transform;
		gui_LevelEnd = transform.FindChild ("GUI_LevelEnd").transform;
		gui_LevelEndHighlight = transform.FindChild ("GUI_LevelEndHighlight").transform;
		gui_TimeBonus_Text = transform.FindChild ("GUI_TimeBonus").transform;
		gui_KillBonus_Text = transform.FindChild ("GUI_KillBonus").transform;
		gui_PhaseWarBucks_Text = transform.FindChild ("GUI_PhaseWarBucks").transform;
		gui_PhaseRecord_text = transform.FindChild ("GUI_PhaseRecord").transform;
		gui_NewRecordStars = transform.FindChild ("GUI_NewRecordStars").transform;
		gui_NewPhaseUnlocked = transform.FindChild ("GUI_NewPhaseUnlocked").transform;
        gui_buttonLocked = transform.FindChild ("GUI_NextPhaseLocked").transform;
		gui_StartMenu = transform.FindChild ("GUI_StartMenu").transform;
		gui_PhaseName_Text = transform.FindChild ("GUI_StartMenu_PhaseName").transform;
		gui_UnlockWarBucks_Text = transform.FindChild ("GUI_Startmenu_NeedWarBucks").transform;
		gui_PlayerPosition = transform.FindChild ("GUI_PlayerPosition").transform;
		gui_ProgressLine = transform.FindChild ("GUI_ProgressBar").transform;
		gui_PositionHighlight = transform.FindChild ("GUI_PositionHighlight").transform;
		outOfTime = transform.FindChild ("GUI_Out Of Time").transform;
		gui_Combo = transform.FindChild ("GUI_Combo").transform;
		gui_Caution = transform.FindChild ("GUI_Caution").transform;
		
		// Both values start equal, so HealthBar leaves the bar untouched until health first
		// changes.
		GUIHealth = tempHealth = bikeSingleton.GetHealth();
		
		// Calibrate reads currScreenSize, so it has to be filled first; storing the width here
		// keeps the first Update from recalibrating again.
		GetScreenResolution ();
		prevScreenWidth = currScreenSize.x;
		
		zeroBoost = -10;		// 10 unit offset so that the guitexture actually hides
		fullBoost = 110;		// 10 coffset so that smoothdamp knows the end state
		blink = Color.blue;
		
		// for combo timer
		timer = 0;
		bShowKillStyle = false;
		// Code 0 hides the combo texture and clears bShowKillStyle, so no banner is up at start.
		ShowCombo(0);
		
		presentBoost = 100;
		
		bCanBoost = true;
		bReachedMaxBoost = false;
		
		tnmFontSize = 60;
		recordDelayTimer = 0;
		
		// Must be read before the phase can update the record, so the level-end screen can compare
		// old and new values.
		startPhaseRecord = lvlMgrSingleton.GetPhaseRecord();
				
		// The boost bar's scene colour becomes the idle colour that SetBoost lerps back to; the
		// boosting colour is red with the same alpha.
		offBoostColor = gui_BoostBar.guiTexture.color;
		// preserve alpha
		offBoostColor.a = gui_BoostBar.guiTexture.color.a;
		onBoostColor = Color.red;
		onBoostColor.a = offBoostColor.a;
		
		// Sizes and positions everything for the current screen, then ActivateHUD decides which
		// buttons start active.
		Calibrate();
		ActivateHUD();
	}

	/// <summary>
	/// Per frame: recalibrate if needed, run the banner timer, update the bars, toggle the screens,
	/// then read the bike's health for the next frame.
	/// </summary>
	void Update () {
		
		// adjust hud layout
		GetScreenResolution ();
		// Check if screen is rotated.
		if (currScreenSize.x != prevScreenWidth) {
			// Changing only the height keeps the width unchanged and does not recalibrate. For
			// example, 1280x720 rotating to 720x1280 changes the width and triggers a full
			// relayout.
			Calibrate();
			prevScreenWidth = currScreenSize.x;
		}
		
		// The timer only runs while a banner is shown, so it stays at zero otherwise.
		if (bShowKillStyle) {
			KillShowTimer ();	
		}
		
		// Bars are drawn from the health read in the previous frame, because tempHealth is
		// refreshed after this call.
		GUIElements();
		HUDElements();
		
		// This overwrites any value given through SetHealthtoGUI, so the bike's own health wins by
		// the end of each Update.
		tempHealth = bikeSingleton.GetHealth();
	}
	
	void GetScreenResolution() {
		currScreenSize.x = Screen.width;
		currScreenSize.y = Screen.height;
	}
	
	// HUD TEX RELATED #####################################################
	void HUDElements() {
		// Screen toggling is all routed through MasterControls.
		MasterControls();
	}
	
	// to reduce line complexity
	void MasterControls() {
		// Each pair calls Enable or Disable every frame, but every method checks the current
		// enabled state first, so the work runs once per change. Pairs later in this list can
		// change pause-button state set by earlier ones in the same frame.
		if (lvlMgrSingleton.GetPause()) {
			EnablePauseMenu();
		}
		else {
			DisablePauseMenu();
		}
		
		if (lvlMgrSingleton.GetPhaseEnd()) {
			EnableLevelEndScreen();
		}
		else {
			DisableLevelEndScreen();
		}
		
		if (lvlMgrSingleton.IsDead() || lvlMgrSingleton.IsTimeOut()) {
			EnableDeathScreen();
		}
		else {
			DisableDeathScreen();
		}
		
		if (lvlMgrSingleton.GetPhaseStart()) {
			EnablePhaseStart();
		}
		else {
			DisablePhaseStart();
		}
	}
	
	void GUIElements() {
		HealthBar();
		BoostBar();
	}

	/// <summary>
	/// Gives the base layout and each full-screen panel one rectangle covering the screen. The y of
	/// -screenHeight puts its bottom edge a full screen below the anchor at the top. At 1280x720
	/// that is Rect(0, -720, 1280, 720).
	/// </summary>
	void HUDLayout() {
		// 'iOS's y axis' is positioned from TOP LEFT unlike unitys POS AXIS coz we have Vector2 as 
		// 0, -screenY variable
		
		// set 9patch for layout base
		Rect hudInset = new Rect (0, -currScreenSize.y, layoutTexSize.x, layoutTexSize.y);
		// Applies the same full-screen rectangle to the base layout and each full-screen panel.
		gui_Layout_Base.guiTexture.pixelInset = hudInset;
		
		// set the other two layout bases
		gui_PauseMenu.guiTexture.pixelInset = hudInset;
		gui_PauseMenuButtons.guiTexture.pixelInset = hudInset;
		gui_LevelEnd.guiTexture.pixelInset = hudInset;
		gui_StartMenu.guiTexture.pixelInset = hudInset;
	}
	
	
	/// <summary>
	/// Places the phase-name and warbucks-needed texts and scales their fonts from tnmFontSize by
	/// 1.5 and 1.7.
	/// </summary>
	void PhaseStart() {
		gui_PhaseName_Text.guiText.pixelOffset = phaseNameOffset;
		gui_UnlockWarBucks_Text.guiText.pixelOffset = startWarBucksOffset;
		
		gui_PhaseName_Text.guiText.fontSize = Mathf.RoundToInt(tnmFontSize*1.5f);
		gui_UnlockWarBucks_Text.guiText.fontSize = Mathf.RoundToInt(tnmFontSize*1.7f);
	}
	
	/// <summary>
	/// Eases the displayed health toward the bike's health and resizes the bar only while they
	/// differ. Below 20 the bar blinks.
	/// </summary>
	void HealthBar() {
		
		if (!Mathf.Approximately (GUIHealth, tempHealth)) {
		// SmoothDamp's smooth time is 75 frame-times; at 60 fps that is about 1.25 s, and it
		// shortens as the frame rate rises.
		GUIHealth = Mathf.SmoothDamp(GUIHealth, tempHealth, ref healthVelocity, Time.deltaTime*75);
		
		// The width scales linearly with health. At 1280x720 the full width is 1280*0.4651, about
		// 595 px, so 50 health draws about 298 px.
		Rect healthInset = new Rect (healthBar_Offset.x, healthBar_Offset.y, healthGUISize.x * GUIHealth / 100, healthGUISize.y);
		gui_Health.guiTexture.pixelInset = healthInset;
		}
		
		// Checked every frame even when the bar is not moving, so the blink continues while health
		// stays low.
		if (GUIHealth < 20) {
			LowHealthLeft();
		}
	}
	
	/// <summary>
	/// Recolours the health bar blue with a pulsing alpha.
	/// </summary>
	void LowHealthLeft() {
		// PingPong over a range of 1 at 2.5 units per second gives a full up-and-down cycle every
		// 0.8 s, with alpha running from 0.4 to 1.4.
		blink.a = 0.4f + Mathf.PingPong (Time.time * 2.5f, 1f);
		gui_Health.guiTexture.color = blink;
	}
	
	/// <summary>
	/// Places the timer and point texts; the point text uses twice the base font size, e.g. 74 when
	/// the base is 37.
	/// </summary>
	void TnM() {
		// set the TIMER element
		gui_Timer_Text.guiText.pixelOffset = timerOffset;
		gui_Timer_Text.guiText.fontSize = tnmFontSize;
		
		// set the POINT SYSTEM element
		gui_PointSystem_Text.guiText.pixelOffset = pointSystemOffset;
		gui_PointSystem_Text.guiText.fontSize = tnmFontSize*2;
	}
	
	/// <summary>
	/// Redraws the boost bar every frame from presentBoost, then advances the drain or recharge for
	/// the next frame.
	/// </summary>
	void BoostBar() {
		
		Rect boostInset = new Rect (boostOffset.x, boostOffset.y,
									boostGUISize.x, boostGUISize.y * presentBoost / 100);
		// The bar grows upward from its offset, and its height is the fill percentage of
		// boostGUISize.y. At 720 px tall the full height is 367.2 px, so 50 boost draws 183.6 px.
		gui_BoostBar.guiTexture.pixelInset = boostInset;
		
		BoostOn ();
	}
	
	/// <summary>
	/// Moves presentBoost toward -10 while boosting or toward 110 while recharging. When neither
	/// applies, as right after a refill, the value holds.
	/// </summary>
	void BoostOn() {
		
		// A fresh zero each call, so every SmoothDamp step starts from rest instead of carrying a
		// velocity over.
		float vel = 0;
		
		// Drains over a 0.3 s smooth time; reaching zero is detected by SetBoost, not here.
		if (bBoost) {							// boosting now
			presentBoost = Mathf.SmoothDamp(presentBoost, zeroBoost, ref vel, 0.3f);
		}
		else {
			// Recharge runs only after SetBoost has cleared bCanBoost, either on release or on
			// running dry.
			if (!bCanBoost) {					// let it recharge max 100
				presentBoost = Mathf.SmoothDamp(presentBoost, fullBoost, ref vel, 0.4f);
				
				// Because the target is 110, the value does cross 100; it is then clamped and the
				// lockout from running dry is lifted.
				if (presentBoost >= 100) {		// cant exceed 100
					bCanBoost = true;
					presentBoost = 100;
					bReachedMaxBoost = false;
				}
			}
		}
		
		// Both fang scripts receive the boost flag and the bike's velocity every frame, whether
		// boost is on or off.
		bikeSingleton.leftFangScript.TriggerMove(bBoost, bikeSingleton.bikeVelocity);
		bikeSingleton.rightFangScript.TriggerMove(bBoost, bikeSingleton.bikeVelocity);
	}
	
	/// <summary>
	/// Stretches the out-of-time panel over the full screen.
	/// </summary>
	void OutOfTimeGUI() {
		Rect deathInset = new Rect (outOfTimeOffset.x, outOfTimeOffset.y, 
									outOfTimeGUISize.x, outOfTimeGUISize.y);
		outOfTime.guiTexture.pixelInset = deathInset;
	}
	
	/// <summary>
	/// Called with the input state; returns whether boost is actually applied. Holding boost with
	/// fuel left drains it. Holding boost when empty locks boost out until a full refill. Releasing
	/// starts a recharge. Each branch lerps the bar colour a deltaTime fraction toward red or the
	/// idle colour, so the tint changes gradually over repeated calls.
	/// </summary>
	public bool SetBoost (bool bikeBooster) {
		
		if (bikeBooster) {
			// Reset on every press, so the test below depends only on the fuel left and the
			// lockout flag.
			bCanBoost = true;
			
			// Boost is granted while fuel is above zero and no lockout is set.
			if ((presentBoost > 0)&&(bCanBoost)&&(!bReachedMaxBoost)) {
				bBoost = bikeBooster;

				// Moves the tint a fraction deltaTime of the remaining gap toward red, about 1/60
				// per call at 60 fps.
				gui_BoostBar.guiTexture.color = Color.Lerp(gui_BoostBar.guiTexture.color, onBoostColor, 
									Time.deltaTime);

				return true;
			}
			else {
				// Out of fuel while held: clearing bCanBoost lets BoostOn refill, and
				// bReachedMaxBoost keeps refusing boost on later presses until the bar is back at
				// 100.
				bBoost = false;
				bReachedMaxBoost = true;
				bCanBoost = false;
				
				gui_BoostBar.guiTexture.color = Color.Lerp(gui_BoostBar.guiTexture.color, offBoostColor, Time.deltaTime);
				
				return false;
			}
		}
		else {
			// Released: boost stops and clearing bCanBoost starts a recharge toward 100.
			bBoost = bikeBooster;
			bCanBoost = false;
			
			gui_BoostBar.guiTexture.color = Color.Lerp(gui_BoostBar.guiTexture.color, offBoostColor, Time.deltaTime);

			
			return false;
		}
	}
	
	// enables / disables various GUI elements
	void DisableLevelEndScreen() {
		// disable the following if enabled
		if (gui_LevelEnd.guiTexture.enabled) {
			// Runs once per transition from shown to hidden; hides the panel, its buttons, the
			// score texts and the record, unlock and locked overlays.
			gui_LevelEnd.guiTexture.enabled = false;
			
			// set all active elements false
			hud_NextPhaseButton.guiTexture.enabled = false;
			hud_PhaseEndRestartButton.guiTexture.enabled = false;
			hud_PhaseEndMenuButton.guiTexture.enabled = false;
			
			// points display
			gui_TimeBonus_Text.guiText.enabled = false;
			gui_KillBonus_Text.guiText.enabled = false;
			gui_PhaseWarBucks_Text.guiText.enabled = false;
			gui_PhaseRecord_text.guiText.enabled = false;			
			gui_NewRecordStars.guiTexture.enabled = false;
			gui_NewPhaseUnlocked.guiTexture.enabled = false;
			
			gui_buttonLocked.guiTexture.enabled = false;
		}
	}
	
	/// <summary>
	/// On the first frame the level-end flag is set, this fills the score texts, shows the
	/// new-record stars if the manager reports a better score, and picks one of three unlock
	/// outcomes. On later frames it only updates the record text once the delay has passed.
	/// </summary>
	void EnableLevelEndScreen() {
		// to check if first time
		if (!gui_LevelEnd.guiTexture.enabled) {
			// Real time is used so the delay still passes if game time is scaled down or stopped.
			recordDelayTimer = Time.realtimeSinceStartup;
			
			// enable the parent guitex
			gui_LevelEnd.guiTexture.enabled = true;
			
			// do warbucks stuff
			// enable the texts
			hud_PhaseEndRestartButton.guiTexture.enabled = true;
			hud_PhaseEndMenuButton.guiTexture.enabled = true;
			
			gui_TimeBonus_Text.guiText.enabled = true;
			gui_KillBonus_Text.guiText.enabled = true;
			gui_PhaseWarBucks_Text.guiText.enabled = true;
			gui_PhaseRecord_text.guiText.enabled = true;
			
			// get the manager information
			gui_TimeBonus_Text.guiText.text = lvlMgrSingleton.GetTimeBonus().ToString();
			gui_KillBonus_Text.guiText.text = lvlMgrSingleton.GetKillBonus().ToString();
			gui_PhaseWarBucks_Text.guiText.text = lvlMgrSingleton.GetPhaseWarbucks().ToString();
			
			// save this for further check later on on whether to unlock the next button
			currWarbucks = lvlMgrSingleton.GetPhaseWarbucks();
			
			// The old record is shown first; after recordUpdateDelay it is replaced with the
			// manager's current value.
			gui_PhaseRecord_text.guiText.text = startPhaseRecord.ToString();
			
			// The stars' own animation is started through its bActivate flag.
			if (lvlMgrSingleton.CompareScores()) {
				gui_NewRecordStars.guiTexture.enabled = true;
				gui_NewRecordStars.GetComponent<NewRecordAnim_CSharp>().bActivate = true;
			}
			
			// check warbucks to see if player has chance to unlock
			// unlocked and not last phase
			if ((currWarbucks > lvlMgrSingleton.NeedWarBucks()) && (lvlMgrSingleton.GetPhases() != Application.loadedLevel - 2)) {
				
				// check if max phase unlocked
				if ((lvlMgrSingleton.GetUnlockedPhases() > 0)
						&& (lvlMgrSingleton.GetUnlockedPhases() == Application.loadedLevel-2)) {
					
					// new level unlocked
					// show the new level screen
					gui_NewPhaseUnlocked.guiTexture.enabled = true;
					// Shown only when the phase earned more warbucks than needed, is not the last
					// phase, and the unlocked count equals the scene index minus two and is above
					// zero. For example, scene 4 with 2 unlocked phases and a phase count other
					// than 2 shows the unlock banner and plays the phase-end music.
					gui_NewPhaseUnlocked.GetComponent<UnlockPhaseAnim_CSharp>().Activate();
					
					// SOUND EFFECT
					Camera.main.transform.audio.clip = AudioHolder_CSharp.Instance.phaseEndMusic;
					Camera.main.transform.audio.Play();
					Camera.main.transform.audio.volume = 0.7f;
				}
				
				// In this branch the next button shows whether or not the banner above was shown;
				// equal warbucks do not count, since the test is strictly greater.
				hud_NextPhaseButton.guiTexture.enabled = true;
			}
			else if ((lvlMgrSingleton.GetPhases() == Application.loadedLevel - 2)
						&& (currWarbucks > lvlMgrSingleton.NeedWarBucks())) {
				// final screen
				
				gui_NewPhaseUnlocked.guiTexture.enabled = true;
				// set the button invisible
				hud_NextPhaseButton.guiTexture.enabled = false;
				
				// update the textures
				// overwrite the level end highlights
				gui_LevelEnd.guiTexture.texture = gui_LastLevelEnd;
				// Last phase with enough warbucks: the panel and banner textures are swapped and
				// the next button stays hidden.
				gui_NewPhaseUnlocked.guiTexture.texture = gui_Congrats;
				
				gui_NewPhaseUnlocked.GetComponent<UnlockPhaseAnim_CSharp>().Activate();
				
				// SOUND EFFECT
				Camera.main.transform.audio.clip = AudioHolder_CSharp.Instance.phaseEndMusic;
				Camera.main.transform.audio.Play();
				Camera.main.transform.audio.volume = 0.7f;
			}
			else {
				// show "phase not unlocked"
				gui_buttonLocked.guiTexture.enabled = true;	
			}
		}
		
		// record update delay has passed in real time
		if (Time.realtimeSinceStartup - recordDelayTimer > recordUpdateDelay) {
			// Rewritten every frame once more than 2 s of real time have passed since the screen
			// opened.
			gui_PhaseRecord_text.guiText.text = lvlMgrSingleton.GetPhaseRecord().ToString();
		}
	}
	
	/// <summary>
	/// Runs once when the player dies or runs out of time: the pause button is replaced by restart
	/// and menu buttons, toggling both the GameObject and the texture.
	/// </summary>
	void EnableDeathScreen() {
		if (!outOfTime.guiTexture.enabled) {
			outOfTime.guiTexture.enabled = true;
			
			// change the hud buttons
			hud_PauseButton.gameObject.SetActive(false);
			hud_RestartButton.gameObject.SetActive(true);
			
			hud_PauseButton.guiTexture.enabled = false;
			hud_RestartButton.guiTexture.enabled = true;
			hud_MenuButton.gameObject.SetActive(true);
			hud_MenuButton.guiTexture.enabled = true;
		}
	}
	
	/// <summary>
	/// Reverses EnableDeathScreen once the death or time-out flags clear.
	/// </summary>
	void DisableDeathScreen() {
		if (outOfTime.guiTexture.enabled) {
			outOfTime.guiTexture.enabled = false;
			
			// change the hud buttons
			hud_PauseButton.gameObject.SetActive(true);
			hud_RestartButton.gameObject.SetActive(false);
			
			hud_PauseButton.guiTexture.enabled = true;
			hud_RestartButton.guiTexture.enabled = false;
			hud_MenuButton.gameObject.SetActive(false);
			hud_MenuButton.guiTexture.enabled = false;
		}
	}
	
	/// <summary>
	/// Fills the phase name and required warbucks from the manager only when the start menu first
	/// appears, then hides the pause button.
	/// </summary>
	void EnablePhaseStart() {
		if (!gui_StartMenu.guiTexture.enabled) {

			gui_PhaseName_Text.guiText.text = lvlMgrSingleton.GetPhaseName();
			gui_UnlockWarBucks_Text.guiText.text = lvlMgrSingleton.NeedWarBucks().ToString();
			
			gui_StartMenu.guiTexture.enabled = true;
			gui_PhaseName_Text.guiText.enabled = true;
			gui_UnlockWarBucks_Text.guiText.enabled = true;
			
			// change the hud buttons
			hud_PauseButton.gameObject.SetActive(false);
			hud_PauseButton.guiTexture.enabled = false;
		}
	}
	
	/// <summary>
	/// Restores the pause button only if the start menu was showing.
	/// </summary>
	void DisablePhaseStart() {
		if (gui_StartMenu.guiTexture.enabled) {
			
			gui_StartMenu.guiTexture.enabled = false;
			gui_PhaseName_Text.guiText.enabled = false;
			gui_UnlockWarBucks_Text.guiText.enabled = false;
			
			// change the hud buttons
			hud_PauseButton.gameObject.SetActive(true);
			hud_PauseButton.guiTexture.enabled = true;
		}
	}
	
	
	/// <summary>
	/// Places the level-end highlight rectangle from the values Calibrate computed.
	/// </summary>
	void LevelEndHighlight() {
		Rect endHighlightInset = new Rect (levelEndHighlightOffset.x, levelEndHighlightOffset.y,
							levelEndHighlightSize.x, levelEndHighlightSize.y);
		gui_LevelEndHighlight.guiTexture.pixelInset = endHighlightInset;
	}
	
	/// <summary>
	/// Places the four score texts and sizes their fonts from tnmFontSize, with the warbucks total
	/// at 1.9x and the record at 1.3x. It also sizes the new-record and unlock overlays.
	/// </summary>
	void WarBucksBonus() {
		// set the TimeBonus text under the TIME
		gui_TimeBonus_Text.guiText.pixelOffset = timeBonusOffset;
		gui_KillBonus_Text.guiText.pixelOffset = killBonusOffset;
		gui_PhaseWarBucks_Text.guiText.pixelOffset = warbucksOffset;
		gui_PhaseRecord_text.guiText.pixelOffset = recordOffset;

		gui_TimeBonus_Text.guiText.fontSize = tnmFontSize;
		gui_KillBonus_Text.guiText.fontSize = tnmFontSize;
		
		gui_PhaseWarBucks_Text.guiText.fontSize = Mathf.RoundToInt(tnmFontSize*1.9f);
		gui_PhaseRecord_text.guiText.fontSize = Mathf.RoundToInt(tnmFontSize*1.3f);
		
		// new record new phase
		Rect starInset = new Rect (starOffset.x, starOffset.y, starGUISize.x, starGUISize.y );
		gui_NewRecordStars.guiTexture.pixelInset = starInset;
		
		Rect unlockInset = new Rect (unlockOffset.x, unlockOffset.y, unlockSize.x, unlockSize.y );
		gui_NewPhaseUnlocked.guiTexture.pixelInset = unlockInset;
	}
	
	/// <summary>
	/// Lays out the progress line, player marker and highlight, then passes the marker rect,
	/// highlight rect and line width to the highlight animation so it can position itself along the
	/// line.
	/// </summary>
	void MiniMap() {
		// set mini map base
		Rect mapBaseInset = new Rect (progressLineOffset.x, progressLineOffset.y,
										progressLineSize.x, progressLineSize.y);
		gui_ProgressLine.guiTexture.pixelInset = mapBaseInset;
		
		// set the player position
		Rect mapPlayerInset = new Rect (playerOffset.x, playerOffset.y,
											playerSize.x, playerSize.y);
		gui_PlayerPosition.guiTexture.pixelInset = mapPlayerInset;
		
		// set player highlight
		Rect mapHighlightInset = new Rect (playerHighlightOffset.x, playerHighlightOffset.y,
											playerHighlightSize.x, playerHighlightSize.y);
		gui_PositionHighlight.guiTexture.pixelInset = mapHighlightInset;
		
		// The highlight animation receives the rects as laid out here, so calling this again, as
		// RevokeMiniMap does, resets its inputs.
		gui_PositionHighlight.GetComponent<positionHighlightAnim_CSharp>().SetPosition(
						mapPlayerInset, mapHighlightInset, mapBaseInset.width);
	}
	
	/// <summary>
	/// Places the kill-banner texture; the texture itself is chosen by ShowCombo.
	/// </summary>
	void Combo() {
		
		Rect insetTex = new Rect (comboOffset.x, comboOffset.y,
									comboSize.x, comboSize.y);
		gui_Combo.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// The caution icon is square, with both sides taken from the screen width, e.g. 128x128 at
	/// 1280 wide.
	/// </summary>
	void SetCaution() {
		Rect insetTex = new Rect (cautionOffset.x, cautionOffset.y,
									cautionSize.x, cautionSize.y);
		gui_Caution.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// Places the boost button rectangle from Calibrate's values.
	/// </summary>
	void BoostButton() {
		Rect insetTex = new Rect (boostButtonOffset.x, boostButtonOffset.y,
									boostButtonSize.x, boostButtonSize.y);
		hud_BoostButton.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// Places the brake button and its larger highlight.
	/// </summary>
	void BrakeButton() {
		Rect insetTex = new Rect (brakeButtonOffset.x, brakeButtonOffset.y,
									brakeButtonSize.x, brakeButtonSize.y);
		hud_BrakeButton.guiTexture.pixelInset = insetTex;
		
		Rect insetTex2 = new Rect (brakeHighlightOffset.x, brakeHighlightOffset.y,
									brakeHighlightSize.x, brakeHighlightSize.y);
		hud_brakeHighlight.guiTexture.pixelInset = insetTex2;
	}
	
	/// <summary>
	/// Places the primary weapon button and its highlight.
	/// </summary>
	void PWeaponButton() {
		Rect insetTex = new Rect (pweaponButtonOffset.x, pweaponButtonOffset.y,
									pweaponButtonSize.x, pweaponButtonSize.y);
		hud_PWeaponButton.guiTexture.pixelInset = insetTex;
		
		Rect insetTexHighlight = new Rect (pweaponHighlightOffset.x, pweaponHighlightOffset.y,
									pweaponHighlightSize.x, pweaponHighlightSize.y);
		hud_PWeaponHighlight.guiTexture.pixelInset = insetTexHighlight;
	}
	
	/// <summary>
	/// Places the secondary weapon button and its highlight; its size matches the brake button.
	/// </summary>
	void SWeaponButton() {
		Rect insetTex = new Rect (sweaponButtonOffset.x, sweaponButtonOffset.y,
									sweaponButtonSize.x, sweaponButtonSize.y);
		hud_SWeaponButton.guiTexture.pixelInset = insetTex;
		
		Rect insetTexHighlight = new Rect (sweaponHighlightOffset.x, sweaponHighlightOffset.y,
									sweaponHighlightSize.x, sweaponHighlightSize.y);
		hud_SWeaponHighlight.guiTexture.pixelInset = insetTexHighlight;
	}
	
	/// <summary>
	/// Places the pause button rectangle.
	/// </summary>
	void PauseButton() {
		Rect insetTex = new Rect (pauseButtonOffset.x, pauseButtonOffset.y,
									pauseButtonSize.x, pauseButtonSize.y);
		hud_PauseButton.guiTexture.pixelInset = insetTex;
	}
	
	// PAUSE RELATED..
	void DisablePauseMenu() {
		// Keyed on the resume button's texture, so the five pause-menu textures switch together
		// once per change.
		if (hud_ResumeButton.guiTexture.enabled) {
			hud_ResumeButton.guiTexture.enabled = false;
			hud_RestartButton.guiTexture.enabled = false;
			hud_MenuButton.guiTexture.enabled = false;
			hud_MusicButton.guiTexture.enabled = false;
			hud_SFXButton.guiTexture.enabled = false;
		}
	}
	
	/// <summary>
	/// Shows the five pause-menu textures once when the pause flag turns on.
	/// </summary>
	void EnablePauseMenu() {
		if (!hud_ResumeButton.guiTexture.enabled) {
			hud_ResumeButton.guiTexture.enabled = true;
			hud_RestartButton.guiTexture.enabled = true;
			hud_MenuButton.guiTexture.enabled = true;
			hud_MusicButton.guiTexture.enabled = true;
			hud_SFXButton.guiTexture.enabled = true;
		}
	}
	
	/// <summary>
	/// Places the resume button rectangle.
	/// </summary>
	void ResumeButton() {
		Rect insetTex = new Rect (resumeButtonOffset.x, resumeButtonOffset.y,
									resumeButtonSize.x, resumeButtonSize.y);
		hud_ResumeButton.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// The restart button takes its size from the resume button.
	/// </summary>
	void RestartButton() {
		Rect insetTex = new Rect (restartButtonOffset.x, restartButtonOffset.y,
									resumeButtonSize.x, resumeButtonSize.y);
		hud_RestartButton.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// Music and SFX buttons share one size and differ only in vertical offset.
	/// </summary>
	void SoundButtons() {
		Rect insetTex = new Rect (musicButtonOffset.x, musicButtonOffset.y,
									musicButtonSize.x, musicButtonSize.y);
		hud_MusicButton.guiTexture.pixelInset = insetTex;
		
		insetTex = new Rect (sfxButtonOffset.x, sfxButtonOffset.y,
									musicButtonSize.x, musicButtonSize.y);
		hud_SFXButton.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// Places the in-game menu button.
	/// </summary>
	void MenuLevelButton() {
		Rect insetTex = new Rect (menuButtonOffset.x, menuButtonOffset.y,
									menuButtonSize.x, menuButtonSize.y);
		hud_MenuButton.guiTexture.pixelInset = insetTex;
	}
	
	/// <summary>
	/// Restart and next share levelEndButtonSize; the menu button reuses the pause-menu button
	/// size.
	/// </summary>
	void LevelEndButtons() {
		// restart
		Rect insetTex = new Rect (phaseEndRestartButtonOffset.x, phaseEndRestartButtonOffset.y,
									levelEndButtonSize.x, levelEndButtonSize.y);
		hud_PhaseEndRestartButton.guiTexture.pixelInset = insetTex;
		
		// next
		Rect insetTex2 = new Rect (nextPhaseButtonOffset.x, nextPhaseButtonOffset.y,
									levelEndButtonSize.x, levelEndButtonSize.y);
		hud_NextPhaseButton.guiTexture.pixelInset = insetTex2;
		
		// menu
		Rect insetTex3 = new Rect (phaseEndMenuButtonOffset.x, phaseEndMenuButtonOffset.y,
									menuButtonSize.x, menuButtonSize.y);
		// The locked indicator is given the next button's rectangle so it sits exactly where that
		// button would.
		hud_PhaseEndMenuButton.guiTexture.pixelInset = insetTex3;
		
		// set the locked button, set same as next button
		gui_buttonLocked.guiTexture.pixelInset = insetTex2; 
	}
	// #####################################################################
	
	void Calibrate() {
		// this should take care of all the resolution changes where textures
		// are only 2D which should be displayed accordingly.
		
		// the x axis will be the actual pixel size in width.
		layoutTexSize.x = currScreenSize.x;
		// Every size and offset below is a fraction of this screen size; y offsets are negative
		// because they hang down from the anchor at the top of the viewport.
		layoutTexSize.y = currScreenSize.y;
		
		// set the hudlayout
		HUDLayout();		// basically set the parent layers..
		
		// set the health bar offset
		healthGUISize.x = layoutTexSize.x * 0.4651f;
		// At 1280x720 the health bar is about 595 px by 18 px.
		healthGUISize.y = layoutTexSize.y * 0.02484f;
		
		healthBar_Offset.x = layoutTexSize.x * 0.2666f;
		// At 1280x720 this places the bar about 710 px below the anchor.
		healthBar_Offset.y = -(layoutTexSize.y * 0.9858f);
		
		// set the TNP Timer
		timerOffset.x = layoutTexSize.x * 0.5f;
		// The timer is centred horizontally, at 640 px on a 1280-wide screen.
		timerOffset.y = -layoutTexSize.y * 0.8964f;  
		
		// The base font size tracks the screen width, e.g. round(1280*0.02857) = 37. The other
		// texts scale from it, so it must be set before TnM, WarBucksBonus and PhaseStart run
		// below.
		tnmFontSize = Mathf.RoundToInt(layoutTexSize.x * 0.02857f);
		
		// set the point system
		pointSystemOffset.x = timerOffset.x;
		// Shares the timer's x and sits near the top, e.g. at y -108 on a 720-tall screen.
		pointSystemOffset.y = -layoutTexSize.y * 0.15f;
		
		// set the points offset
		TnM();
		
		// set the boost gui size
		boostGUISize.x = layoutTexSize.x * 0.044f;
		// At 1280x720 the full boost bar is about 56 by 367 px.
		boostGUISize.y = layoutTexSize.y * 0.51f;
		
		boostOffset.x = layoutTexSize.x * 0.0166f;
		// Places the base of the boost bar 74.5% of the screen height below the anchor.
		boostOffset.y = -(layoutTexSize.y * 0.745f);
		
		// set out of time gui
		outOfTimeOffset.x = 0; outOfTimeOffset.y = -layoutTexSize.y;
		// The out-of-time panel covers the whole screen.
		outOfTimeGUISize.x = layoutTexSize.x;
		outOfTimeGUISize.y = layoutTexSize.y;
		
		OutOfTimeGUI();
		
		// level end highlight
		levelEndHighlightOffset = new Vector2 (layoutTexSize.x * 0.158f, -(layoutTexSize.y * 0.280f));
		// The highlight spans about 56% of the width.
		levelEndHighlightSize = new Vector2 (layoutTexSize.x * 0.5580f, layoutTexSize.y * 0.13f);
		
		LevelEndHighlight();
		
		// points display
		timeBonusOffset = new Vector2 (layoutTexSize.x * 0.255f, -(layoutTexSize.y * 0.721f));
		killBonusOffset = new Vector2 (layoutTexSize.x * 0.255f, -(layoutTexSize.y * 0.519f));
		warbucksOffset = new Vector2 (layoutTexSize.x * 0.575f, -(layoutTexSize.y * 0.52f));
		recordOffset = new Vector2 (layoutTexSize.x * 0.626f, -(layoutTexSize.y * 0.686f));
		
		// additional phase completion stuffs
		starGUISize = new Vector2 (layoutTexSize.x * 0.4132f, layoutTexSize.y * 0.137f);
		starOffset = new Vector2 (layoutTexSize.x * 0.380f, -(layoutTexSize.y * 0.605f));
		
		unlockOffset = new Vector2 (layoutTexSize.x * 0.1568f, -(layoutTexSize.y * 0.274f));
		unlockSize = new Vector2 (layoutTexSize.x * 0.556f, layoutTexSize.y * 0.1164f);
		
		WarBucksBonus();
		
		// start menu texts
		phaseNameOffset = new Vector2 (layoutTexSize.x * 0.5f, -(layoutTexSize.y * 0.25f));
		startWarBucksOffset = new Vector2 (layoutTexSize.x * 0.34f, -(layoutTexSize.y * 0.39f));
		
		PhaseStart();
		
		// map related
		progressLineSize = new Vector2 (layoutTexSize.x * 0.393f, layoutTexSize.y * 0.03f);
		progressLineOffset = new Vector2 (layoutTexSize.x * 0.3f, -(layoutTexSize.y * 0.125f));
		
		playerOffset = new Vector2 (layoutTexSize.x * 0.297f, -(layoutTexSize.y * 0.12f));
		playerSize = new Vector2 (layoutTexSize.x * 0.011f, layoutTexSize.y * 0.02f);
		
		playerHighlightOffset = new Vector2 (layoutTexSize.x * 0.294f, -(layoutTexSize.y * 0.125f));
		playerHighlightSize = new Vector2 (layoutTexSize.x * 0.018f, layoutTexSize.y * 0.03f);

		MiniMap();
		
		// kill description
		comboOffset = new Vector2 (layoutTexSize.x * 0.200f, -(layoutTexSize.y * 0.330f));
		comboSize = new Vector2 (layoutTexSize.x * 0.33f, layoutTexSize.y * 0.107f);
		
		Combo();
		
		// cautionOffset
		cautionOffset = new Vector2 (layoutTexSize.x * 0.080f, -(layoutTexSize.y * 0.865f));
		// Both sides use the width, keeping the caution icon square on any aspect ratio.
		cautionSize = new Vector2 (layoutTexSize.x * 0.1f, layoutTexSize.x * 0.1f);
		
		SetCaution();
		
		// button related
		// boost
		boostButtonSize.x = layoutTexSize.x * 0.0675f;
		boostButtonSize.y = layoutTexSize.y * 0.575f;
		
		boostButtonOffset.x = layoutTexSize.x * 0.004f;
		boostButtonOffset.y = -(layoutTexSize.y * 0.795f);
		
		BoostButton();
		
		// brake
		brakeButtonSize.x = layoutTexSize.x * 0.113f;
		brakeButtonSize.y = layoutTexSize.y * 0.1242f;
		
		brakeButtonOffset.x = layoutTexSize.x * 0.00645f;
		brakeButtonOffset.y = -(layoutTexSize.y * 0.9937f);
		
		brakeHighlightSize = new Vector2 (layoutTexSize.x * 0.2582f, layoutTexSize.y * 0.1767f);
		// The brake highlight starts at the left edge.
		brakeHighlightOffset = new Vector2 (0, -(layoutTexSize.y * 0.9955f));
		
		BrakeButton();
		
		// primary
		pweaponButtonSize.x = layoutTexSize.x * 0.116f;
		pweaponButtonSize.y = layoutTexSize.y * 0.1242f;
		
		pweaponButtonOffset.x = layoutTexSize.x * 0.88f;
		pweaponButtonOffset.y = -(layoutTexSize.y * 0.825f);
		
		pweaponHighlightSize = new Vector2 (layoutTexSize.x * 0.1154f, layoutTexSize.y * 0.1818f);
		pweaponHighlightOffset = new Vector2 (layoutTexSize.x * 0.8825f, -(layoutTexSize.y * 0.890f));
		
		PWeaponButton();
		
		// secondary
		sweaponButtonSize.x = brakeButtonSize.x;
		sweaponButtonSize.y = brakeButtonSize.y;
		
		sweaponButtonOffset.x = layoutTexSize.x * 0.88105f;
		sweaponButtonOffset.y = brakeButtonOffset.y;
		
		sweaponHighlightSize = new Vector2 (layoutTexSize.x * 0.2548f, layoutTexSize.y * 0.1724f);
		sweaponHighlightOffset = new Vector2 (layoutTexSize.x * 0.7445f, -(layoutTexSize.y * 0.9960f));
		
		SWeaponButton();
		
		// pause button
		pauseButtonSize.x = layoutTexSize.x * 0.05f;
		pauseButtonSize.y = layoutTexSize.y * 0.0756f;
		
		pauseButtonOffset.x = layoutTexSize.x * 0.015f;
		pauseButtonOffset.y = -layoutTexSize.y * 0.19323f;
		
		PauseButton();
		
		// pause menu - buttons
		// resume
		resumeButtonSize.x = layoutTexSize.x * 0.1741f;
		resumeButtonSize.y = layoutTexSize.y * 0.0816f;
		
		resumeButtonOffset.x = layoutTexSize.x * 0.425f;
		resumeButtonOffset.y = -(layoutTexSize.y * 0.51f);
		
		ResumeButton();
		
		// restart
		restartButtonOffset = new Vector2 (layoutTexSize.x * 0.3985f, -(layoutTexSize.y * 0.708f));
		RestartButton();
		
		// SOUND BUTTONS
		musicButtonSize = new Vector2 (layoutTexSize.x * 0.045f, layoutTexSize.y * 0.0764f);
		musicButtonOffset = new Vector2 (layoutTexSize.x * 0.140f, -(layoutTexSize.y * 0.408f));
		
		sfxButtonOffset = new Vector2 (layoutTexSize.x * 0.140f, -(layoutTexSize.y * 0.500f));
		
		SoundButtons();

		// menu
		menuButtonSize = new Vector2 (layoutTexSize.x * 0.0836f, layoutTexSize.y * 0.0952f);
		menuButtonOffset = new Vector2 (layoutTexSize.x * 0.1233f, -(layoutTexSize.y * 0.284f));
		
		MenuLevelButton();
		
		// level screen buttons
		levelEndButtonSize = new Vector2 (layoutTexSize.x * 0.19f, layoutTexSize.y * 0.0892f);
		nextPhaseButtonOffset = new Vector2 (layoutTexSize.x * 0.6166f, -(layoutTexSize.y * 0.85f));
		
		// level end
		phaseEndRestartButtonOffset = new Vector2 (layoutTexSize.x * 0.3753f, -(layoutTexSize.y * 0.85f));
		phaseEndMenuButtonOffset = new Vector2 (layoutTexSize.x * 0.7431f, -(layoutTexSize.y * 0.330f));
		
		LevelEndButtons();
		
		
		// configure the 3D objects - for proper layout order
		transform.position = new Vector3 (0.0f, 1 - deltaHeight, 0.0f);
		// push through zpos to fix order
		gui_Layout_Base.localPosition = new Vector3 (0.0f, 0.0f, 1.0f);
		
		// Changes to transform.position (y = 1 - deltaHeight) and these local z values set the
		// overlay anchor and drawing order. Legacy GUI elements are drawn in z order, higher in
		// front: the base sits at 1, HUD buttons at 2, pause items at 3 to 5, level-end items at 5
		// to 6, and the start menu and its texts at 13 to 14, above everything.
		gui_Health.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		gui_BoostBar.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		gui_Timer_Text.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		gui_PointSystem_Text.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		
		gui_PauseMenu.localPosition = new Vector3 (0.0f, 0.0f, 3.0f);
		outOfTime.localPosition = new Vector3 (0.0f, 0.0f, 3.0f);
		
		// The start menu is kept highest so it covers any HUD and level-end elements while shown.
		gui_StartMenu.localPosition = new Vector3 (0.0f, 0.0f, 13.0f);
		
		gui_PauseMenuButtons.localPosition = new Vector3 (0.0f, 0.0f, 4.0f);
		gui_PhaseName_Text.localPosition = new Vector3 (0.0f, 0.0f, 14.0f);
		gui_UnlockWarBucks_Text.localPosition = new Vector3 (0.0f, 0.0f, 14.0f);
		
		gui_ProgressLine.localPosition = new Vector3 (0.0f, 0.0f, 1.0f);
		gui_PlayerPosition.localPosition = new Vector3 (0.0f, 0.0f, 1.5f);
		gui_PositionHighlight.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		
		gui_Combo.localPosition = new Vector3 (0.0f, 0.0f, 1.0f);
		gui_Caution.localPosition = new Vector3 (0.0f, 0.0f, 1.0f);
		
		// Buttons on ingame screen
		hud_BoostButton.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_BrakeButton.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_brakeHighlight.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_PWeaponButton.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_PWeaponHighlight.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_SWeaponHighlight.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_SWeaponButton.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		hud_PauseButton.localPosition = new Vector3 (0.0f, 0.0f, 2.0f);
		
		//Buttons on screen when game is paused
		hud_ResumeButton.localPosition = new Vector3 (0.0f, 0.0f, 4.0f);
		hud_RestartButton.localPosition = new Vector3 (0.0f, 0.0f, 4.0f);
		hud_MusicButton.localPosition = new Vector3 (0.0f, 0.0f, 4.0f);
		hud_SFXButton.localPosition = new Vector3 (0.0f, 0.0f, 5.0f);
		hud_MenuButton.localPosition = new Vector3 (0.0f, 0.0f, 4.0f);
		
		// for end levels...
		gui_LevelEnd.localPosition = new Vector3 (0.0f, 0.0f, 5.0f);
		hud_PhaseEndRestartButton.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		hud_NextPhaseButton.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		hud_PhaseEndMenuButton.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		
		gui_LevelEndHighlight.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		
		// additional warbucks
		gui_TimeBonus_Text.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		gui_KillBonus_Text.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		gui_PhaseWarBucks_Text.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		gui_PhaseRecord_text.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		
		gui_NewRecordStars.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		gui_NewPhaseUnlocked.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
		gui_buttonLocked.localPosition = new Vector3 (0.0f, 0.0f, 6.0f);
	}
	
	/// <summary>
	/// Sets the target health, but Update overwrites it with the bike's own value every frame.
	/// </summary>
	public void SetHealthtoGUI (int bikeHealth) {
		tempHealth = bikeHealth;
	}
	
	/// <summary>
	/// Puts the in-game controls in play by activating their GameObjects and deactivating every
	/// pause and level-end button.
	/// </summary>
	public void ActivateHUD () {
		// seems like we cant control ui element thru guiTexture.EnableThis = true;
		hud_BoostButton.gameObject.SetActive(true);
		hud_BrakeButton.gameObject.SetActive(true);
		hud_brakeHighlight.gameObject.SetActive(true);
		hud_PauseButton.gameObject.SetActive(true);
		hud_PWeaponButton.gameObject.SetActive(true);
		hud_PWeaponHighlight.gameObject.SetActive(true);
		
		// The menu button is deactivated here and again a few lines below.
		hud_ResumeButton.gameObject.SetActive(false);
		hud_RestartButton.gameObject.SetActive(false);
		hud_MenuButton.gameObject.SetActive(false);
		hud_NextPhaseButton.gameObject.SetActive(false);
		hud_PhaseEndRestartButton.gameObject.SetActive(false);
		hud_MenuButton.gameObject.SetActive(false);
		hud_MusicButton.gameObject.SetActive(false);
		hud_SFXButton.gameObject.SetActive(false);
		hud_PhaseEndMenuButton.gameObject.SetActive(false);
		
		hud_SWeaponButton.gameObject.SetActive(true);
		hud_SWeaponHighlight.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Inverse of ActivateHUD: hides the driving controls and activates all pause and level-end
	/// buttons.
	/// </summary>
	public void DeactivateHUD () {
		hud_BoostButton.gameObject.SetActive(false);
		hud_BrakeButton.gameObject.SetActive(false);
		hud_brakeHighlight.gameObject.SetActive(false);
		hud_PauseButton.gameObject.SetActive(false);
		hud_PWeaponButton.gameObject.SetActive(false);
		hud_PWeaponHighlight.gameObject.SetActive(false);
		
		hud_ResumeButton.gameObject.SetActive(true);
		hud_RestartButton.gameObject.SetActive(true);
		hud_MenuButton.gameObject.SetActive(true);
		hud_MusicButton.gameObject.SetActive(true);
		hud_SFXButton.gameObject.SetActive(true);
		hud_NextPhaseButton.gameObject.SetActive(true);
		hud_MenuButton.gameObject.SetActive(true);
		hud_PhaseEndRestartButton.gameObject.SetActive(true);
		hud_PhaseEndMenuButton.gameObject.SetActive(true);
		
		hud_SWeaponButton.gameObject.SetActive(false);
		hud_SWeaponHighlight.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Public entry that re-applies the minimap layout and re-feeds the highlight animation.
	/// </summary>
	public void RevokeMiniMap() {
		MiniMap();
	}
	
	/// <summary>
	/// Toggles the pause button's GameObject only when its activeInHierarchy state differs.
	/// </summary>
	public void EnablePauseButton() {
		if (!(hud_PauseButton.gameObject.activeInHierarchy)) {
			hud_PauseButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Deactivates the pause button's GameObject only if it is active in the hierarchy.
	/// </summary>
	public void DisablePauseButton() {
		if (hud_PauseButton.gameObject.activeInHierarchy) {
			hud_PauseButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Counts scaled time while a banner is shown; after 3.5 s it blanks and hides the combo
	/// texture and stops the timer.
	/// </summary>
	void KillShowTimer() {
		timer += Time.deltaTime;
		// The timer resets only here, so a new banner shown while an earlier one is up is cleared
		// when the earlier run reaches 3.5 s.
		if (timer > killShowTime) {
			 timer = 0;
			 gui_Combo.guiTexture.texture = blank;
			 gui_Combo.guiTexture.enabled = false;
			 bShowKillStyle = false;
		}
	}
	
	/// <summary>
	/// Maps kill codes 1, 3, 6 and 5 to the air, double, triple and twister textures, and 0 hides
	/// the banner. Any other code starts the timer without changing the texture.
	/// </summary>
	public void ShowCombo(int killType) {
		bShowKillStyle = true;
		
		// Each shown banner enables the texture again, since KillShowTimer disables it when it
		// expires.
		if (killType == 1) {
			gui_Combo.guiTexture.enabled = true;
			gui_Combo.guiTexture.texture = airKillTex;
		}
		else if (killType == 3) {
			gui_Combo.guiTexture.enabled = true;
			gui_Combo.guiTexture.texture = doubleKillTex;
		}
		
		else if (killType == 6) {
			gui_Combo.guiTexture.enabled = true;
			gui_Combo.guiTexture.texture = tripleKillTex;
		}
		
		else if (killType == 5) {
			gui_Combo.guiTexture.enabled = true;
			gui_Combo.guiTexture.texture = twisterTex;
		}
		
		else if (killType == 0) {
			// Code 0 clears the banner immediately and stops the timer.
			gui_Combo.guiTexture.texture = blank;
			gui_Combo.guiTexture.enabled = false;
			bShowKillStyle = false;
		}
	}
	
	/// <summary>
	/// Switches the caution icon's blink on or off through its Blink_CSharp component.
	/// </summary>
	public void Danger(bool tempBlink) {
		gui_Caution.transform.GetComponent<Blink_CSharp>().bIsActive = tempBlink;
	}
}
