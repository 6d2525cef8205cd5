/*
 * Drives a main menu built from legacy GUITexture and GUIText children: it lays every element out
 * as fractions of the screen size, then runs a frame-by-frame state machine that fades in the
 * backdrop and welcome banner, shows the menu buttons and button layer, and lets the player scroll
 * through level cards and each level's phase icons, or open settings and credits. Update picks one
 * step from a chain of boolean flags; each step either finishes at once or animates colours and
 * rectangles with Lerp until a threshold is crossed, then clears its own flag and sets the next.
 * Public Activate, DeActivate and Change methods switch screens by setting and clearing those same
 * flags, so a flag left set higher in Update's chain blocks every screen below it. Phase ranges,
 * unlocked counts, records and settings values are read from LevelManager_CSharp.Instance, and
 * Calibrate re-runs whenever the screen width changes.
 */
using UnityEngine;

public class Menu_GUI_Animation_CSharp : MonoBehaviour {
	/// <summary>
	/// Cached scene instance, filled on the first read of Instance.
	/// </summary>
	private static Menu_GUI_Animation_CSharp instance;
	private Menu_GUI_Animation_CSharp() {}
	public static Menu_GUI_Animation_CSharp Instance {
		get {
			// FindObjectOfType returns null when no such component is in the scene; the null is
			// cached, so the search runs again on the next read until one is found.
			if (instance == null ) {
				instance = FindObjectOfType(typeof(Menu_GUI_Animation_CSharp)) as Menu_GUI_Animation_CSharp;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Counts come from the inspector arrays levels and phases. The colours and offset arrays must
	/// be set before DeactivateMenu runs, because it fades children to hideAlpha and calls
	/// Calibrate, which fills musicOffsetX, sfxOffsetX and qualityOffsetX.
	/// </summary>
	void Start() {
		
		nLevels = levels.Length;
		nPhases = phases.Length;
		// Hands the phase count to the level manager before anything here reads phase data from
		// it.
		LevelManager_CSharp.Instance.SetPhases (nPhases);
		phaseIndex = 0;
		levelIndex = 0;
		bAtLevels = false;
		bAtPhases = false;

		// FindChild searches direct children by name and yields null when no child has that name;
		// every one of these is dereferenced later without a check, so each named child must exist
		// under this object.
		welcome = transform.FindChild("GUI_Welcome");
		outerBorder = transform.FindChild("GUI_OuterBorder");
		innerBorder = transform.FindChild("GUI_InnerBorder");
		settingScreen	= transform.FindChild ("GUI_SettingScreen");
		buttonLayer	= transform.FindChild ("GUI_ButtonLayer");
		missionButton = transform.FindChild("GUI_MissionButton");
		settingsButton = transform.FindChild("GUI_SettingsButton");
		backButton	= transform.FindChild("GUI_BackButton");
		levelForwardArrow = transform.FindChild ("GUI_LevelForwardArrow");
		levelBackArrow = transform.FindChild("GUI_LevelBackArrow");
		phaseForwardArrow = transform.FindChild ("GUI_PhaseForwardArrow");
		phaseBackArrow = transform.FindChild("GUI_PhaseBackArrow");		
		circleBig	= transform.FindChild("GUI_MenuCircle1");
		circleSmall	= transform.FindChild("GUI_MenuCircle2");
		selectedPhaseRecord	= transform.FindChild ("GUI_PhaseRecord_Text");	
		needWarbucks = transform.FindChild ("GUI_NeedWarBucks_Text");	
		recordWBIcon = transform.FindChild ("GUI_RecordWB");	
		unlockWBIcon = transform.FindChild ("GUI_UnlockWB");	
		creditsButton = transform.FindChild ("GUI_CreditsButton");
		creditsGUI = transform.FindChild ("GUI_CreditScreen");
		creditsBackButton = transform.FindChild ("GUI_CreditsBackButton");
		gui_Adjustments = transform.FindChild ("GUI_Adjustments");
		
		// All three share alpha's grey RGB and differ only in alpha. hideAlpha's alpha is below
		// zero so that a Lerp toward it crosses 0 in a finite number of frames, which ShowMenu's a
		// <= 0 test needs; a target of exactly 0 would only ever be approached.
		hideAlpha = alpha;
		showAlpha = alpha;
		unselectAlpha = alpha;
		
		hideAlpha.a = -0.3f;
		showAlpha.a = 0.65f;
		unselectAlpha.a = 0.45f;

		// Two random speeds per axis in the range 105.2 to 107.5, one per circle.
		circleSpeedX = new float[2];
		circleSpeedX[0] = Random.Range (105.2f, 107.5f);
		circleSpeedX[1] = Random.Range (105.2f, 107.5f);

		circleSpeedY = new float[2];
		circleSpeedY[0] = Random.Range (105.2f, 107.5f);
		circleSpeedY[1] = Random.Range (105.2f, 107.5f);

		// Sized to the block counts so Calibrate and SetSettingScreen can fill one x offset per
		// block.
		musicOffsetX = new float[musicBlocks.Length];
		sfxOffsetX = new float[sfxBlocks.Length];
		qualityOffsetX = new float[qualityBlocks.Length];

		spacing = 0f;

		//initial calls
		DeactivateButtons ();
		// DeactivateMenu runs Calibrate while currScreenSize is still zero, so the real screen
		// size is read here and Calibrate runs again to give proper pixel rectangles.
		DeactivateMenu ();
		currScreenSize = new Vector2 ((float)Screen.width, (float) Screen.height);
		prevScreenWidth = currScreenSize.x;
		Calibrate ();
		// Set again after DeactivateMenu so the first frame in which the menu camera reports
		// bAtMenu starts the fade-in.
		bRunOnce = true;

		bShowAnim = false;

		outFocusPosition = new Vector3 (0f, 0f, -1f);

		// Marks the current sound, music and quality choices on the settings blocks.
		SelectSFX ();
		SelectMusic ();
		SelectQuality ();
	}
	
	/// <summary>
	/// Runs at most one step of the menu state machine per frame: the first set flag in the chain
	/// below wins, so a later step only runs once every earlier flag is clear.
	/// </summary>
	void Update( ) {
		currScreenSize = new Vector2 ((float)Screen.width, (float) Screen.height);
		// Per-frame Lerp factor, twice the frame time: about 0.033 at 60 fps, so every fade driven
		// by it depends on frame rate.
		timer = Time.deltaTime * 2.0f; 

		// bRunOnce limits this to one start per menu visit; DeactivateMenu sets it again.
		if (MenuCamera_CSharp.Instance.bAtMenu && bRunOnce) {
			bInitiate = true;
			bRunOnce = false;
		}

		if (bInitiate) {
			ActivateMenu();
		} else if(bMenu) {
			bShowAnim = true;
			ShowMenu();
		} else if(bMissionSelected) {
			ShowMissions();
		} else if(bShowLevels) {
			ShowLevels();
		} else if(bChooseLevel) {
			ChooseLevel();
		} else if(bShowPhases) {
			ShowPhases();
		} else if (bChoosePhase) {
			ChoosePhase();
		} else if(bShowSettings) {
			ShowSettingScreen ();
		} 
		
		// Only width changes trigger a relayout; a change in height alone keeps the old rectangles
		// until the width also changes.
		if(prevScreenWidth != currScreenSize.x) {
			Calibrate ();
		}

		//animation
		if (bShowAnim) {
			CircleAnim ();
		} 
	}
	/// <summary>
	/// Reads how many phases are unlocked and swaps the texture of every phase at or past that
	/// count to phaseLocked, e.g. 6 phases with 2 unlocked locks indices 2 to 5, then re-lays the
	/// icons. When the manager reports 0 nothing changes and unlockedPhases keeps its previous
	/// value.
	/// </summary>
	void UnlockedPhases() {
		if (LevelManager_CSharp.Instance.GetUnlockedPhases () > 0) {
			unlockedPhases = LevelManager_CSharp.Instance.GetUnlockedPhases();
			for(int i = 0; i < nPhases; i++){
				if(i >= unlockedPhases)
					phases[i].guiTexture.texture = phaseLocked;
			}
			SetPhaseIcons();
		}
	}

	/// <summary>
	/// Recomputes every offset and size as a fraction of the current screen and writes them into
	/// the pixel insets; on a 1920x1080 screen the welcome banner starts at (600, 491) and measures
	/// 727 x 87 pixels. Order matters where one value feeds another: onFocusOffset and onFocusSize
	/// become the phase layer rectangle, and arrowSize the phase arrow size.
	/// </summary>
	void Calibrate() {
		// Recording the width here stops Update from re-running this until the width changes
		// again.
		prevScreenWidth = currScreenSize.x;
		layoutSize = currScreenSize;
		SetOuterLayers ();
		// Ratio of screen size to this object's texture size; reading the texture's width needs a
		// texture assigned to this GUITexture.
		reScaleValue = new Vector2(layoutSize.x / this.guiTexture.texture.width, layoutSize.y / this.guiTexture.texture.height);
		welcomeOffset = new Vector2 (layoutSize.x * 0.3125f, layoutSize.y * 0.4546f);
		welcomeGUISize = new Vector2 (layoutSize.x * 0.3788f, layoutSize.y * 0.0809f);
		SetWelcome ();

		//2.
		mBOffset = new Vector2 (layoutSize.x * 0.037f, layoutSize.y * 0.808f);
		mBGUISize = new Vector2 (layoutSize.x * 0.25f, layoutSize.y * 0.1264f);
		sBOffset = new Vector2 (layoutSize.x * 0.71f, layoutSize.y * 0.805f);
		sBGUISize = new Vector2 (mBGUISize.x, mBGUISize.y);
		SetMenuButtons ();

		//3.
		onFocusOffset = new Vector2 (layoutSize.x * 0.28f, layoutSize.y * 0.286f);
		onFocusSize = new Vector2 (layoutSize.x * 0.453f, layoutSize.y * 0.3055f);
		// Out-of-focus level cards collapse to zero size at these points, 17% and 83% across, so
		// they appear to shrink away to the left or right.
		levelToLeftOffset = new Vector2 (layoutSize.x * 0.17f, layoutSize.y * 0.186f);
		levelToRightOffset = new Vector2 (layoutSize.x * 0.83f, layoutSize.y * 0.186f);
		SetLevelButtons ();

		//6.
		backSize = new Vector2 (layoutSize.x * 0.166f, layoutSize.y * 0.07916f);
		backOffset = new Vector2 (layoutSize.x * 0.7f, layoutSize.y * 0.07f);
		SetBackButton ();

		//7 .
		arrowSize = new Vector2 (layoutSize.x * 0.045f, layoutSize.y * 0.1486f);
		levelForwardArrowOffset = new Vector2 (layoutSize.x * 0.765f, layoutSize.y * 0.35f);
		levelBackArrowOffset = new Vector2 (layoutSize.x * 0.205f, layoutSize.y * 0.35f);
		SetlevelArrows ();
		
		phaseLayerOffset = onFocusOffset;
		phaseLayerSize = onFocusSize;
		SetPhaseButtons ();
		phaseToLeftOffset = new Vector2 (layoutSize.x * 0.28f, layoutSize.y * 0.25f);
		phaseToRightOffset = new Vector2 (layoutSize.x * 0.72f, layoutSize.y * 0.25f);
		phaseFocusSize = new Vector2 (layoutSize.x * 0.1387f, layoutSize.y * 0.179f);
		phaseFocusOffset = new Vector2 (layoutSize.x * 0.435f, layoutSize.y * 0.33f);
		SetPhaseIcons ();

		phaseArrowSize = arrowSize;
		phaseForwardArrowOffset = new Vector2(layoutSize.x * 0.685f, layoutSize.y * 0.35f);
		phaseBackArrowOffset = new Vector2(layoutSize.x * 0.285f, layoutSize.y * 0.35f);
		SetPhaseArrows ();

		// Both components use the width so the circles stay square on any aspect ratio.
		circleSize = new Vector2 (layoutSize.x * 0.1875f, layoutSize.x * 0.1875f);
		SetCircles ();

		adjustSize = new Vector2 (layoutSize.x * 0.68f, layoutSize.y * 0.089f);
		adjustOffset = new Vector2 (layoutSize.x * 0.02f, layoutSize.y * 0.02f);
		SetAdjustments ();

		recordOffset = new Vector2 (layoutSize.x * 0.285f, layoutSize.y * 0.3f);
		needWarBucksOffset = new Vector2 (layoutSize.x * 0.725f, layoutSize.y * 0.3f);
		// At 1920 wide this gives round(52.4) = 52; SetRecord uses three quarters of it, 39, for
		// the unlock text.
		recordFontSize = Mathf.RoundToInt (layoutSize.x * 0.0273f);

		recordWBSize = new Vector2 (layoutSize.x * 0.019f, layoutSize.x * 0.019f);
		unlockWBSize = new Vector2 (layoutSize.x * 0.015f, layoutSize.x * 0.015f);
		recordWBOffset = new Vector2 (layoutSize.x * 0.432f, layoutSize.y * 0.2915f);
		unlockWBOffset = new Vector2 (layoutSize.x * 0.535f, layoutSize.y * 0.2915f);
		SetRecord ();

		soundSize = new Vector2 (layoutSize.x * 0.042f, layoutSize.y * 0.031f);
		qualitySize = new Vector2 (layoutSize.x * 0.052f, layoutSize.y * 0.031f);
		
		musicOffsetY = layoutSize.y * 0.4655f;
		sfxOffsetY = layoutSize.y * 0.3785f;
		qualityOffsetY = layoutSize.y * 0.5592f;
		spacing = layoutSize.x * 0.005f;

		// Blocks are laid left to right from 60.5% of the width, each one block width plus spacing
		// apart: at 1920 wide a sound block is 80.64 wide with 9.6 spacing, so blocks start at
		// 1161.6, 1251.84 and so on, while quality blocks step by 99.84 + 9.6 = 109.44.
		for (int i = 0; i < musicOffsetX.Length; i++) {
			musicOffsetX[i] = layoutSize.x * 0.605f + i * (soundSize.x + spacing);
		}

		for (int i = 0; i < sfxOffsetX.Length; i++) {
			sfxOffsetX[i] = layoutSize.x * 0.605f + i * (soundSize.x + spacing);
		}

		for (int i = 0; i < qualityOffsetX.Length; i++) {
			qualityOffsetX[i] = layoutSize.x * 0.605f + i * (qualitySize.x + spacing);
		}

		settingOffset = new Vector2 (layoutSize.x * 0.222f, layoutSize.y * 0.29f);
		settingSize = new Vector2 (layoutSize.x * 0.5654f, layoutSize.y * 0.3486f);
		SetSettingScreen ();

		creditsLayerSize = new Vector2 (layoutSize.x * 0.704f, layoutSize.y * 0.554f);
		creditsButtonOffset = new Vector2 (layoutSize.x * 0.472f, layoutSize.y * 0.3025f);
		creditsButtonSize = new Vector2 (layoutSize.x * 0.127f, layoutSize.y * 0.04f);
		creditsBackOffset = new Vector2 (layoutSize.x * 0.46f, layoutSize.y * 0.205f);
		creditsLayerOffset = new Vector2 (layoutSize.x * 0.142f, layoutSize.y * 0.182f);
		SetCredits ();

		// With the parent at the origin, each child's pixel inset is measured in screen pixels
		// from the bottom-left corner, so the fractional offsets above map directly to screen
		// positions.
		transform.position = new Vector3 (0f, 0f, 0f);
		// Only z changes here; z sets the drawing order of these GUI elements, higher in front:
		// banner, inner border and circles at 1 to 1.1, buttons and outer border at 2, button
		// layer at 3, level cards, phase layers and settings panel at 4, arrows, phases, texts,
		// blocks and credits at 5, and the small icons, credits back button and adjustments strip
		// at 6.
		welcome.localPosition = new Vector3 (0f, 0f, 1f);
		innerBorder.localPosition = new Vector3 (0f, 0f, 1f);		
		circleBig.localPosition = new Vector3 (0f, 0f, 1.100f);
		circleSmall.localPosition = new Vector3 (0f, 0f, 1.100f);
		backButton.localPosition = new Vector3 (0f, 0f, 2f);
		missionButton.localPosition = new Vector3 (0f, 0f, 2f);
		settingsButton.localPosition = new Vector3 (0f, 0f, 2f);
		outerBorder.localPosition = new Vector3 (0f, 0f, 2f);
		buttonLayer.localPosition = new Vector3 (0f, 0f, 3f);
		
		for(int i = 0; i < nLevels; i++)
			levels[i].localPosition = new Vector3 (0f, 0f, 4f);
	
		for (int i = 0; i < phaseLayers.Length; i++)
			phaseLayers[i].localPosition = new Vector3 (0f, 0f, 4f);

		settingScreen.localPosition = new Vector3 (0f, 0f, 4f);
		levelBackArrow.localPosition = new Vector3 (0f, 0f, 5f);
		levelForwardArrow.localPosition = new Vector3 (0f, 0f, 5f);
		phaseBackArrow.localPosition = new Vector3 (0f, 0f, 5f);
		phaseForwardArrow.localPosition = new Vector3 (0f, 0f, 5f);
		creditsButton.localPosition = new Vector3 (0f, 0f, 5f);
		creditsGUI.localPosition = new Vector3 (0f, 0f, 5f);


		for (int i = 0; i < nPhases; i++) {
			phases[i].localPosition = new Vector3(0f, 0f, 5f);
		}
		selectedPhaseRecord.localPosition = new Vector3 (0f, 0f, 5f); 
		needWarbucks.localPosition = new Vector3 (0f, 0f, 5f);
		unlockWBIcon.localPosition = new Vector3 (0f, 0f, 6f);
		recordWBIcon.localPosition = new Vector3 (0f, 0f, 6f);

		for (int i = 0; i < musicBlocks.Length; i++) {
			musicBlocks[i].localPosition = new Vector3 (0f, 0f, 5f);
		}

		for (int i = 0; i < sfxBlocks.Length; i++) {
			sfxBlocks[i].localPosition = new Vector3 (0f, 0f, 5f);
		}

		for (int i = 0; i < qualityBlocks.Length; i++) {
			qualityBlocks[i].localPosition = new Vector3 (0f, 0f, 5f);
		}

		creditsBackButton.localPosition = new Vector3 (0f, 0f, 6f);
		gui_Adjustments.localPosition = new Vector3 (0f, 0f, 6f);
	}

	void SetAdjustments () {
		Rect public_ViewOffset = new Rect ( adjustOffset.x, adjustOffset.y, adjustSize.x, adjustSize.y);
		gui_Adjustments.guiTexture.pixelInset = public_ViewOffset;
	}

	void SetCredits () {
		Rect public_ViewOffset = new Rect ( creditsButtonOffset.x, creditsButtonOffset.y, creditsButtonSize.x, creditsButtonSize.y);
		creditsButton.guiTexture.pixelInset = public_ViewOffset;

		Rect public_ViewOffset2 = new Rect ( creditsBackOffset.x, creditsBackOffset.y, creditsButtonSize.x, creditsButtonSize.y);
		creditsBackButton.guiTexture.pixelInset = public_ViewOffset2;

		Rect public_ViewOffset3 = new Rect ( creditsLayerOffset.x, creditsLayerOffset.y, creditsLayerSize.x, creditsLayerSize.y);
		creditsGUI.guiTexture.pixelInset = public_ViewOffset3;
	}

	/// <summary>
	/// This object, both borders and the button layer all cover the full screen rectangle.
	/// </summary>
	void SetOuterLayers () {
		Rect public_ViewOffset = new Rect ( 0f, 0f, layoutSize.x, layoutSize.y);
		this.guiTexture.pixelInset = public_ViewOffset;
		outerBorder.guiTexture.pixelInset = public_ViewOffset;
		innerBorder.guiTexture.pixelInset = public_ViewOffset;
		buttonLayer.guiTexture.pixelInset = public_ViewOffset;
	}

	void SetWelcome () {
		Rect public_ViewOffset = new Rect ( welcomeOffset.x, welcomeOffset.y, welcomeGUISize.x, welcomeGUISize.y);
		welcome.guiTexture.pixelInset = public_ViewOffset;
	}

	/// <summary>
	/// Places the settings panel and each music, sound and quality block; the loops run over the
	/// offset arrays, which Start sized from the block arrays, so there is one rectangle per block.
	/// </summary>
	void SetSettingScreen () {
		Rect settingScreenPixelInsets = new Rect ( settingOffset.x, settingOffset.y, settingSize.x, settingSize.y);
		settingScreen.guiTexture.pixelInset = settingScreenPixelInsets;
		
		for (int i = 0; i < musicOffsetX.Length; i++) {
			musicBlocks[i].guiTexture.pixelInset = new Rect(musicOffsetX[i], musicOffsetY, soundSize.x, soundSize.y);
		}

		for (int i = 0; i < sfxOffsetX.Length; i++) {
			sfxBlocks[i].guiTexture.pixelInset = new Rect(sfxOffsetX[i], sfxOffsetY, soundSize.x, soundSize.y);
		}

		for (int i = 0; i < qualityOffsetX.Length; i++) {
			qualityBlocks[i].guiTexture.pixelInset = new Rect(qualityOffsetX[i], qualityOffsetY, qualitySize.x, qualitySize.y);
		}
	}

	void SetMenuButtons () {
		Rect mBInset = new Rect (mBOffset.x, mBOffset.y, mBGUISize.x, mBGUISize.y);
		missionButton.guiTexture.pixelInset = mBInset;
		
		Rect sBInset = new Rect (sBOffset.x, sBOffset.y, sBGUISize.x, sBGUISize.y);
		settingsButton.guiTexture.pixelInset = sBInset;
	}

	/// <summary>
	/// Places the focused level card at full size and parks the rest at zero size: cards before
	/// levelIndex at the left point, cards after it at the right point. These zero rectangles are
	/// where OutFocusLevelIcon starts growing a card from.
	/// </summary>
	void SetLevelButtons() {


		for(int i =0; i<nLevels; i++) {
			if (levelIndex == i) {
				Rect levelIcon = new Rect(onFocusOffset.x, onFocusOffset.y, onFocusSize.x, onFocusSize.y);
				levels[i].guiTexture.pixelInset =levelIcon;
			} else if(levelIndex > i) {
				Rect levelIcon = new Rect(levelToLeftOffset.x, levelToLeftOffset.y, Vector2.zero.x, Vector2.zero.y);
				levels[i].guiTexture.pixelInset = levelIcon;
			} else {
				Rect levelIcon = new Rect(levelToRightOffset.x , levelToRightOffset.y, Vector2.zero.x, Vector2.zero.y);
				levels[i].guiTexture.pixelInset =levelIcon;
			}
		}
	}

	void SetBackButton () {
		Rect backButtonInset = new Rect (backOffset.x, backOffset.y, backSize.x, backSize.y);
		backButton.guiTexture.pixelInset = backButtonInset;
	}

	void SetlevelArrows () {
		Rect levelBackInsets = new Rect (levelBackArrowOffset.x, levelBackArrowOffset.y, arrowSize.x, arrowSize.y);
		levelBackArrow.guiTexture.pixelInset = levelBackInsets;
		Rect levelForwardInsets = new Rect (levelForwardArrowOffset.x, levelForwardArrowOffset.y, arrowSize.x, arrowSize.y);
		levelForwardArrow.guiTexture.pixelInset = levelForwardInsets;
	}

	/// <summary>
	/// Every phase layer shares the focused level card's rectangle.
	/// </summary>
	void SetPhaseButtons() {
		Rect level1Icon = new Rect (phaseLayerOffset.x, phaseLayerOffset.y, phaseLayerSize.x, phaseLayerSize.y);
		for (int i=0; i < phaseLayers.Length; i++)
			phaseLayers[i].guiTexture.pixelInset = level1Icon;
	}

	/// <summary>
	/// Same scheme as SetLevelButtons for phase icons, with the focused icon at phaseFocusOffset
	/// and phaseFocusSize; collapsed icons park at the level cards' left and right points.
	/// </summary>
	void SetPhaseIcons() {
		for(int i =0; i<nPhases; i++) {
			if (phaseIndex == i) {
				Rect phaseIcon = new Rect(phaseFocusOffset.x, phaseFocusOffset.y, phaseFocusSize.x, phaseFocusSize.y);
				phases[i].guiTexture.pixelInset =phaseIcon;
			} else if(phaseIndex > i) {
				Rect phaseIcon = new Rect(levelToLeftOffset.x, levelToLeftOffset.y, Vector2.zero.x, Vector2.zero.y);
				phases[i].guiTexture.pixelInset = phaseIcon;
			} else {
				Rect phaseIcon = new Rect(levelToRightOffset.x , levelToRightOffset.y, Vector2.zero.x, Vector2.zero.y);
				phases[i].guiTexture.pixelInset =phaseIcon;
			}
		}
	}

	void SetPhaseArrows () {
		Rect phaseBackInsets = new Rect (phaseBackArrowOffset.x, phaseBackArrowOffset.y, phaseArrowSize.x, phaseArrowSize.y);
		phaseBackArrow.guiTexture.pixelInset = phaseBackInsets;
		Rect phaseForwardInsets = new Rect (phaseForwardArrowOffset.x, phaseForwardArrowOffset.y, phaseArrowSize.x, phaseArrowSize.y);
		phaseForwardArrow.guiTexture.pixelInset = phaseForwardInsets;
	}

	/// <summary>
	/// The big circle is centred on the bottom-left screen corner by shifting it back half its
	/// size. The small one is half the size and centred on the bottom-right corner: at 1920 wide
	/// circleSize is 360, so its inset is x = 1920 - 90 = 1830, y = -90, 180 x 180, whose centre is
	/// (1920, 0).
	/// </summary>
	void SetCircles () {
		circleBigPosition = new Vector2 (0f, 0f);
		circleSmallPosition = new Vector2 (layoutSize.x, 0f);

		Rect circleBigInset = new Rect(-circleSize.x * 0.5f, -circleSize.y * 0.5f, circleSize.x, circleSize.y);
		circleBig.guiTexture.pixelInset = circleBigInset;

		Rect circleSmallInset = new Rect( layoutSize.x + circleBigInset.x * 0.5f, circleBigInset.y * 0.5f, circleBigInset.width * 0.5f, circleBigInset.height * 0.5f);
		circleSmall.guiTexture.pixelInset = circleSmallInset;
	}

	/// <summary>
	/// The two texts are placed by pixelOffset and font size, the two icons by pixel inset.
	/// </summary>
	void SetRecord () {
		selectedPhaseRecord	.guiText.pixelOffset = recordOffset;
		selectedPhaseRecord.guiText.fontSize = recordFontSize;

		needWarbucks.guiText.pixelOffset = needWarBucksOffset;
		needWarbucks.guiText.fontSize = Mathf.RoundToInt (recordFontSize * .75f);

		Rect recordWBRect = new Rect (recordWBOffset.x, recordWBOffset.y, recordWBSize.x, recordWBSize.y);
		recordWBIcon.guiTexture.pixelInset = recordWBRect;
		Rect unlockWBRect = new Rect (unlockWBOffset.x, unlockWBOffset.y, unlockWBSize.x, unlockWBSize.y);
		unlockWBIcon.guiTexture.pixelInset = unlockWBRect;
	}
	
	/// <summary>
	/// First step, run every frame while bInitiate is set. This object's texture fades toward
	/// showAlpha; once its alpha is over 0.5 the welcome banner and both borders fade in together.
	/// Lerp only approaches 0.65, so the 0.5 thresholds are what end the step. From
	/// DeactivateMenu's state (this texture at alpha 1, banner at -0.3) at 60 fps, the banner needs
	/// about 55 frames to pass 0.5.
	/// </summary>
	void ActivateMenu () {
		bInTransition = true;
		guiTexture.enabled = true;
		welcome.guiTexture.enabled = true;
		outerBorder.guiTexture.enabled = true;
		innerBorder.guiTexture.enabled = true;
		guiTexture.color = Color.Lerp (guiTexture.color, showAlpha, timer);

		if(guiTexture.color.a > 0.5f) {
			welcome.guiTexture.color = Color.Lerp (welcome.guiTexture.color, showAlpha, timer);
			outerBorder.guiTexture.color = welcome.guiTexture.color;
			innerBorder.guiTexture.color = welcome.guiTexture.color;

			if (welcome.guiTexture.color.a > 0.5f) {
				bInitiate = false;
				bInTransition = false;
				bMenu = true;
				// Only after the fade does the level manager get its menu-load call and the
				// unlocked count get read.
				LevelManager_CSharp.Instance.OnMenuLoad ();
				UnlockedPhases();
			}
		}
	}
	
	/// <summary>
	/// Fades the welcome banner out four times faster than the fade-ins, toward -0.3 so it can
	/// reach 0. From then on, each frame it enables the buttons and also runs ShowMissions so the
	/// button layer fades in alongside them.
	/// </summary>
	void ShowMenu () {
		bInTransition = true;
		welcome.guiTexture.color = Color.Lerp (welcome.guiTexture.color, hideAlpha, timer * 4);

		if(welcome.guiTexture.color.a <= 0f) {
			welcome.guiTexture.enabled = false;
			missionButton.gameObject.SetActive (true);
			settingsButton.gameObject.SetActive (true);
			missionButton.guiTexture.enabled = true;
			backButton.guiTexture.enabled = true;
			settingsButton.guiTexture.enabled = true;
			// ShowMissions can finish inside this step and set bShowLevels while bMenu is still
			// set; Update keeps choosing ShowMenu until bMenu clears.
			ShowMissions();
			missionButton.guiTexture.color = Color.Lerp (missionButton.guiTexture.color, unselectAlpha, timer);
			// The settings and back buttons are lerped from the mission button's colour already
			// updated this frame, so they sit one Lerp step closer to unselectAlpha than it; the
			// back button's 0.42 test, just under the 0.45 target, therefore ends the step.
			settingsButton.guiTexture.color = Color.Lerp (missionButton.guiTexture.color, unselectAlpha, timer);
			backButton.guiTexture.color = Color.Lerp (missionButton.guiTexture.color, unselectAlpha, timer);
			if(backButton.guiTexture.color.a > 0.42f) {
				bMenu = false;
				bInTransition = false;
				// Setting bMissionSelected sends Update to ShowMissions next frame; if the button
				// layer is already past 0.5, it clears that flag and sets bShowLevels at once.
				bMissionSelected = true;
			}
		}
	}
	
	/// <summary>
	/// Fades the button layer and the adjustments strip in together toward showAlpha, and hands
	/// over to ShowLevels once the layer's alpha passes 0.5.
	/// </summary>
	void ShowMissions () {
		bInTransition = true;
		buttonLayer.guiTexture.enabled = true;
		gui_Adjustments.guiTexture.enabled = true;
		buttonLayer.guiTexture.color = Color.Lerp (buttonLayer.guiTexture.color, showAlpha, timer);
		gui_Adjustments.guiTexture.color = buttonLayer.guiTexture.color;
		if(buttonLayer.guiTexture.color.a > 0.5f) {
			bMissionSelected = false;
			bInTransition = false;
			bShowLevels = true;
		}
	}
	
	/// <summary>
	/// Enables every level card at unselectAlpha. The test on the last card is true right after the
	/// loop, so this step ends in the frame it starts; it needs nLevels to be at least 1.
	/// </summary>
	void ShowLevels () {
		bInTransition = true;
		bAtLevels = true;
		bAtPhases = false;

		for(int i = 0; i < nLevels; i++) {
			levels[i].guiTexture.enabled = true;
			levels[i].guiTexture.color = unselectAlpha;
			levels[i].gameObject.SetActive (true);
		}
		
		if(levels[nLevels-1].guiTexture.enabled) {
			bShowLevels = false;
			bInTransition = false;
			bChooseLevel= true;

		} 
	}
		
	/// <summary>
	/// Runs every frame while a level is being picked: CheckLevelScrolls both sets the arrows and
	/// advances the card animation.
	/// </summary>
	void ChooseLevel () {
			bAtLevels = true;
		CheckLevelScrolls ();
	}
	
	/// <summary>
	/// Runs once ActivatePhases has set bShowPhases: shows the back arrow, the record texts and
	/// icons at full opacity, then the selected level's phase layer and the phases from the
	/// manager's start to end index for that level, both ends included.
	/// </summary>
	void ShowPhases () {
		levelBackArrow.gameObject.SetActive (true);
		levelBackArrow.guiTexture.enabled = true;
		levelBackArrow.guiTexture.color = unselectAlpha;
		
		selectedPhaseRecord.guiText.enabled = true;
		Color textColorRec = selectedPhaseRecord.guiText.color;
		textColorRec.a = 1f;
		selectedPhaseRecord.guiText.color = textColorRec;

		needWarbucks.guiText.enabled = true;
		Color warBucksRec = needWarbucks.guiText.color;
		warBucksRec.a = 1f;
		needWarbucks.guiText.color = warBucksRec;

			recordWBIcon.guiTexture.enabled = true;
			unlockWBIcon.guiTexture.enabled = true;

			recordWBIcon.guiTexture.color = showAlpha;
			unlockWBIcon.guiTexture.color = showAlpha;

		// Only level indices 0 and 1 show a phase layer and phases, doing the same work with a
		// different layer index; for any other index no layer is enabled here, so the test below
		// passes only if phaseLayers[levelIndex] was already enabled.
		switch (levelIndex) {
			case 0:
					phaseLayers[0].gameObject.SetActive (true);
					phaseLayers[0].guiTexture.enabled = true;
					phaseLayers[0].guiTexture.color = unselectAlpha;
					
					phaseIndex = LevelManager_CSharp.Instance.GetLevelStartIndex (levelIndex);
					for(int i = phaseIndex; i <= LevelManager_CSharp.Instance.GetLevelEndIndex (levelIndex); i++) {
						phases[i].guiTexture.color = unselectAlpha;
						phases[i].guiTexture.enabled = true;
						phases[i].gameObject.SetActive (true);
					}
				break;
			case 1:
					phaseLayers[1].gameObject.SetActive (true);
					phaseLayers[1].guiTexture.enabled = true;
					phaseLayers[1].guiTexture.color = unselectAlpha;
					
					phaseIndex = LevelManager_CSharp.Instance.GetLevelStartIndex (levelIndex);
					for(int i = phaseIndex; i <= LevelManager_CSharp.Instance.GetLevelEndIndex (levelIndex); i++) {
						phases[i].guiTexture.color = unselectAlpha;
						phases[i].guiTexture.enabled = true;
						phases[i].gameObject.SetActive (true);
					}
				break;
			default:
				break;
		}
		// Clearing bPhaseForward and snapping the icons puts the level's first phase in focus,
		// with later phases waiting collapsed on the right.
		bPhaseForward = false;
		SetPhaseIcons();
		if(phaseLayers[levelIndex].guiTexture.enabled) {
			bShowPhases = false;
			bChoosePhase = true;
			bInTransition = false;
		}
		
	}
	
	/// <summary>
	/// Per-frame step while a phase is being picked: arrows, focus animation and record texts are
	/// refreshed every frame.
	/// </summary>
	void ChoosePhase () {
		bAtPhases = true;
		CheckPhaseScrolls ();
		ShowPhaseRecord ();
	}
	
	/// <summary>
	/// Both texts are rebuilt every frame from the manager: the record of the phase at phaseIndex,
	/// and the amount it reports as needed to unlock the next phase.
	/// </summary>
	void ShowPhaseRecord () {
		int tempRecord = LevelManager_CSharp.Instance.GetAnyPhaseRecord (phaseIndex);
		selectedPhaseRecord.guiText.text = "Record: "+ tempRecord;
		int tempNeedToGetPhases = LevelManager_CSharp.Instance.MenuNeedWarBucks ();
		needWarbucks.guiText.text = tempNeedToGetPhases + "     to unlock next phase";
	}
	
	/// <summary>
	/// Shows the settings panel and every block at showAlpha in one frame; the credits button is
	/// active and enabled but coloured hideAlpha. Afterwards bAtSettings stays set and no Update
	/// branch runs until another Activate call sets a flag.
	/// </summary>
	void ShowSettingScreen () {
		bInTransition = true;
		settingScreen.guiTexture.enabled = true;
		settingScreen.guiTexture.color = showAlpha;
		creditsButton.gameObject.SetActive (true);
		creditsButton.guiTexture.enabled = true;
		creditsButton.guiTexture.color = hideAlpha;
		
		for (int i = 0; i < musicBlocks.Length; i++) {
			musicBlocks[i].guiTexture.enabled = true;
			musicBlocks[i].guiTexture.color = showAlpha;
		}
		
		for (int i = 0; i < sfxBlocks.Length; i++) {
			sfxBlocks[i].guiTexture.enabled = true;
			sfxBlocks[i].guiTexture.color = showAlpha;
		}

		for (int i = 0; i < qualityBlocks.Length; i++) {
			qualityBlocks[i].guiTexture.enabled = true;
			qualityBlocks[i].guiTexture.color = showAlpha;
		}

		if(settingScreen.guiTexture.enabled) {
			bShowSettings = false;
			bAtSettings = true;
			bInTransition = false;
		}
	}
	
	void ChooseSettings () {

	}
	
	// highlight buttons 
	public void Highlight(bool bTempSelection, int bTempPosition)  {
		// Writes the same flag Update uses to run ShowMissions, so passing true re-enters that
		// step when no earlier flag in the chain is set; the position is only stored.
		bMissionSelected = bTempSelection;
		selectionPosition = bTempPosition;
	}
	
	/// <summary>
	/// Moves the focused level one step and records the direction, which OutFocusLevelIcon uses to
	/// pick the neighbour that is leaving. The index is not clamped here; it must stay in
	/// 0..nLevels-1 because ShowPhases, CheckLevelScrolls and OutFocusLevelIcon index arrays with
	/// it.
	/// </summary>
	public void ChangeLevel(bool bForward) {
		bLevelForward = bForward;
			
		if (bForward) {
			levelIndex ++;
		}
		else {
			levelIndex--;
		}
	}
	
	/// <summary>
	/// Phase counterpart of ChangeLevel; phaseIndex must stay within the current level's start and
	/// end indices for OutFocusPhaseIcon's neighbour lookups.
	/// </summary>
	public void ChangePhase(bool bForward) {
		bPhaseForward = bForward;
		
		if (bForward) {
			phaseIndex ++;
		}
		else {
			phaseIndex --;
		}
	}
	
		/// <summary>
		/// At the first level only the forward arrow shows, at the last only the back arrow,
		/// otherwise both; a hidden arrow also has its GameObject deactivated. With a single level,
		/// index 0 takes the first branch, so the forward arrow still shows.
		/// </summary>
		void CheckLevelScrolls () {
		
		if(levelIndex == 0) {
			levelBackArrow.gameObject.SetActive (false);
			levelBackArrow.guiTexture.enabled= false;
			levelBackArrow.guiTexture.color = hideAlpha;
			levelForwardArrow.guiTexture.enabled = true;
			levelForwardArrow.guiTexture.color = unselectAlpha;
			levelForwardArrow.gameObject.SetActive (true);
		} else if (levelIndex == nLevels - 1) {
			levelForwardArrow.guiTexture.enabled = false;
			levelForwardArrow.guiTexture.color = hideAlpha;
			levelForwardArrow.gameObject.SetActive (false);
			levelBackArrow.gameObject.SetActive (true);
			levelBackArrow.guiTexture.enabled = true;
			levelBackArrow.guiTexture.color = unselectAlpha;
		} else {
			levelBackArrow.gameObject.SetActive (true);
			levelBackArrow.guiTexture.enabled = true;
			levelBackArrow.guiTexture.color = unselectAlpha;
			levelForwardArrow.guiTexture.enabled = true;
			levelForwardArrow.guiTexture.color = unselectAlpha;
			levelForwardArrow.gameObject.SetActive (true);
		}
		
		OutFocusLevelIcon();
	}
	
	/// <summary>
	/// Same arrow logic, bounded by the current level's phase range and by unlockedPhases. The
	/// start test comes first, so at a level's first phase the forward arrow shows even when
	/// phaseIndex &gt;= unlockedPhases, e.g. start 0, unlockedPhases 1, phaseIndex 0.
	/// </summary>
	void CheckPhaseScrolls () {
		if (phaseIndex == LevelManager_CSharp.Instance.GetLevelStartIndex(levelIndex)) {
			phaseBackArrow.gameObject.SetActive(false);
			phaseBackArrow.guiTexture.enabled = false;
			phaseBackArrow.guiTexture.color = hideAlpha;
			phaseForwardArrow.guiTexture.enabled = true;
			phaseForwardArrow.guiTexture.color = unselectAlpha;
			phaseForwardArrow.gameObject.SetActive(true);
		} else if (phaseIndex == LevelManager_CSharp.Instance.GetLevelEndIndex(levelIndex) || phaseIndex>= unlockedPhases) {
			phaseForwardArrow.guiTexture.enabled = false;
			phaseForwardArrow.guiTexture.color = hideAlpha;
			phaseForwardArrow.gameObject.SetActive(false);
			phaseBackArrow.gameObject.SetActive(true);
			phaseBackArrow.guiTexture.enabled = true;
			phaseBackArrow.guiTexture.color = unselectAlpha;
		} else {
			phaseBackArrow.gameObject.SetActive(true);
			phaseBackArrow.guiTexture.enabled = true;
			phaseBackArrow.guiTexture.color = unselectAlpha;
			phaseForwardArrow.guiTexture.enabled = true;
			phaseForwardArrow.guiTexture.color = unselectAlpha;
			phaseForwardArrow.gameObject.SetActive(true);
		}
		OutFocusPhaseIcon();
	}
	
	/// <summary>
	/// Animates one level change: the card just left shrinks to zero at the side it exits toward
	/// and fades to hideAlpha, while the new focused card grows to onFocusSize at unselectAlpha.
	/// Moving back, the card left is levelIndex+1 and exits right; moving forward it is
	/// levelIndex-1 and exits left, so levelIndex+1 &lt; nLevels or levelIndex &gt;= 1 must hold
	/// for the direction in use.
	/// </summary>
	void OutFocusLevelIcon () {
		// Factor of 20 times the frame time, clamped to 1 by Lerp: about 0.33 at 60 fps, and a
		// full jump in one frame at 20 fps or slower. Each frame closes a third of the remaining
		// gap, so an 870-pixel-wide card at 1920 wide drops under 0.1 in about 22 frames.
		float timeLapse = timer * 10f;
		if(!bLevelForward) {
			Vector2 initialPos = new Vector2(levels[levelIndex+1].guiTexture.pixelInset.x, levels[levelIndex+1].guiTexture.pixelInset.y);
			Vector2 outFocusPos = Vector2.Lerp(initialPos, levelToRightOffset, timeLapse);
			Vector2 initialSize = new Vector2(levels[levelIndex+1].guiTexture.pixelInset.width , levels[levelIndex+1].guiTexture.pixelInset.height);
			Vector2 outFocusSize = Vector2.Lerp(initialSize, Vector2.zero, timeLapse);;
			Rect adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			levels[levelIndex+1].guiTexture.pixelInset = adjustIcon;
			levels[levelIndex+1].guiTexture.color = Color.Lerp(levels[levelIndex+1].guiTexture.color , hideAlpha, timeLapse);
			
			initialPos = new Vector2(levels[levelIndex].guiTexture.pixelInset.x, levels[levelIndex].guiTexture.pixelInset.y);
			outFocusPos = Vector2.Lerp(initialPos, onFocusOffset, timeLapse);
			initialSize = new Vector2(levels[levelIndex].guiTexture.pixelInset.width , levels[levelIndex].guiTexture.pixelInset.height);
			outFocusSize = Vector2.Lerp(initialSize, onFocusSize, timeLapse);;
			adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			levels[levelIndex].guiTexture.pixelInset = adjustIcon;
			levels[levelIndex].guiTexture.color = Color.Lerp(levels[levelIndex].guiTexture.color , unselectAlpha, timeLapse);
				
			// bInTransition stays true until the leaving card is under 0.1 pixels wide.
			if(levels[levelIndex+1].guiTexture.pixelInset.width<.1f)
				bInTransition = false;
			else 
				bInTransition = true;
		} else {
			Vector2 initialPos = new Vector2(levels[levelIndex-1].guiTexture.pixelInset.x, levels[levelIndex-1].guiTexture.pixelInset.y);
			Vector2 outFocusPos = Vector2.Lerp(initialPos, levelToLeftOffset, timeLapse);
			Vector2 initialSize = new Vector2(levels[levelIndex-1].guiTexture.pixelInset.width , levels[levelIndex-1].guiTexture.pixelInset.height);
			Vector2 outFocusSize = Vector2.Lerp(initialSize, Vector2.zero, timeLapse);;
			Rect adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			levels[levelIndex-1].guiTexture.pixelInset = adjustIcon;
			levels[levelIndex-1].guiTexture.color = Color.Lerp(levels[levelIndex-1].guiTexture.color , hideAlpha, timeLapse);
			
			initialPos = new Vector2(levels[levelIndex].guiTexture.pixelInset.x, levels[levelIndex].guiTexture.pixelInset.y);
			outFocusPos = Vector2.Lerp(initialPos, onFocusOffset, timeLapse);
			initialSize = new Vector2(levels[levelIndex].guiTexture.pixelInset.width , levels[levelIndex].guiTexture.pixelInset.height);
			outFocusSize = Vector2.Lerp(initialSize, onFocusSize, timeLapse);;
			adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			levels[levelIndex].guiTexture.pixelInset = adjustIcon;
			levels[levelIndex].guiTexture.color = Color.Lerp(levels[levelIndex].guiTexture.color , unselectAlpha, timeLapse);
				
			if(levels[levelIndex-1].guiTexture.pixelInset.width<.1f)
				bInTransition = false;
			else 
				bInTransition = true;
		}
	}
	
	/// <summary>
	/// Phase-icon version of OutFocusLevelIcon, with phaseToLeftOffset and phaseToRightOffset as
	/// exit points and phaseFocusOffset and phaseFocusSize as the focused rectangle; the same
	/// neighbour-index rule applies against nPhases.
	/// </summary>
	void OutFocusPhaseIcon () {
		float timeLapse = timer * 10f;
		
		if(!bPhaseForward) {
			Vector2 initialPos = new Vector2(phases[phaseIndex+1].guiTexture.pixelInset.x, phases[phaseIndex+1].guiTexture.pixelInset.y);
			Vector2 outFocusPos = Vector2.Lerp(initialPos, phaseToRightOffset, timeLapse);
			Vector2 initialSize = new Vector2(phases[phaseIndex+1].guiTexture.pixelInset.width , phases[phaseIndex+1].guiTexture.pixelInset.height);
			Vector2 outFocusSize = Vector2.Lerp(initialSize, Vector2.zero, timeLapse);;
			Rect adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			phases[phaseIndex+1].guiTexture.pixelInset = adjustIcon;
			phases[phaseIndex+1].guiTexture.color = Color.Lerp(phases[phaseIndex+1].guiTexture.color , hideAlpha, timeLapse);
			
			initialPos = new Vector2(phases[phaseIndex].guiTexture.pixelInset.x, phases[phaseIndex].guiTexture.pixelInset.y);
			outFocusPos = Vector2.Lerp(initialPos, phaseFocusOffset, timeLapse);
			initialSize = new Vector2(phases[phaseIndex].guiTexture.pixelInset.width , phases[phaseIndex].guiTexture.pixelInset.height);
			outFocusSize = Vector2.Lerp(initialSize, phaseFocusSize, timeLapse);;
			adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			phases[phaseIndex].guiTexture.pixelInset = adjustIcon;
			phases[phaseIndex].guiTexture.color = Color.Lerp(phases[phaseIndex].guiTexture.color , unselectAlpha, timeLapse);
			
			if(phases[phaseIndex+1].guiTexture.pixelInset.width<.1f)
				bInTransition = false;
			else 
				bInTransition = true;
		} else {
			Vector2 initialPos = new Vector2(phases[phaseIndex-1].guiTexture.pixelInset.x, phases[phaseIndex-1].guiTexture.pixelInset.y);
			Vector2 outFocusPos = Vector2.Lerp(initialPos, phaseToLeftOffset, timeLapse);
			Vector2 initialSize = new Vector2(phases[phaseIndex-1].guiTexture.pixelInset.width , phases[phaseIndex-1].guiTexture.pixelInset.height);
			Vector2 outFocusSize = Vector2.Lerp(initialSize, Vector2.zero, timeLapse);;
			Rect adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			phases[phaseIndex-1].guiTexture.pixelInset = adjustIcon;
			phases[phaseIndex-1].guiTexture.color = Color.Lerp(phases[phaseIndex-1].guiTexture.color , hideAlpha, timeLapse);
			
			initialPos = new Vector2(phases[phaseIndex].guiTexture.pixelInset.x, phases[phaseIndex].guiTexture.pixelInset.y);
			outFocusPos = Vector2.Lerp(initialPos, phaseFocusOffset, timeLapse);
			initialSize = new Vector2(phases[phaseIndex].guiTexture.pixelInset.width , phases[phaseIndex].guiTexture.pixelInset.height);
			outFocusSize = Vector2.Lerp(initialSize, phaseFocusSize, timeLapse);;
			adjustIcon = new Rect(outFocusPos.x, outFocusPos.y, outFocusSize.x, outFocusSize.y);
			phases[phaseIndex].guiTexture.pixelInset = adjustIcon;
			phases[phaseIndex].guiTexture.color = Color.Lerp(phases[phaseIndex].guiTexture.color , unselectAlpha, timeLapse);
			
			if(phases[phaseIndex-1].guiTexture.pixelInset.width<.1f)
				bInTransition = false;
			else 
				bInTransition = true;
		}
	}
	
	/// <summary>
	/// Resets the menu to its hidden start: hides this object and its child GUITextures at
	/// hideAlpha, hides both texts, clears every step flag and both indices, then re-lays
	/// everything out. bRunOnce is set so the next time the menu camera reports bAtMenu the fade-in
	/// starts again.
	/// </summary>
	public void DeactivateMenu () {
		guiTexture.enabled = false;
		// This texture goes back to grey with alpha 1, so ActivateMenu's first test passes at once
		// and only the banner fade sets that step's length.
		guiTexture.color = alpha;
		// This overload of GetComponentsInChildren includes this object's own GUITexture but skips
		// children whose GameObjects are inactive; DeactivateButtons sets hideAlpha on the level
		// and phase objects directly.
		childLayers = GetComponentsInChildren<GUITexture> ();
		foreach (GUITexture childLayer in childLayers) {
			childLayer.enabled = false;
			childLayer.color = hideAlpha;
		}

		Color textColorRec = selectedPhaseRecord.guiText.color;
		textColorRec.a = hideAlpha.a;
		selectedPhaseRecord.guiText.color = textColorRec;
		selectedPhaseRecord.guiText.enabled = false;

		Color warBucksRec = needWarbucks.guiText.color;
		warBucksRec.a = hideAlpha.a;
		needWarbucks.guiText.color = warBucksRec;
		needWarbucks.guiText.enabled = false;

		bRunOnce = true;
		bMenu = false;
		bMissionSelected = false;
		bShowLevels = false;
		bShowSettings = false;
		bShowCredits = false;
		bChooseLevel = false;
		bInitiate = false;
		bAtLevels = false;
		bAtPhases = false;
		bIntro = false;
		bChoosePhase = false;
		bShowPhases = false;
		levelIndex = 0;
		phaseIndex = 0;
		bLevelForward = false;
		bPhaseForward = false;
		bShowAnim = false;
		// With both indices 0 and both directions false, these read levels[1] and phases[1], so at
		// least two of each are needed; when called from Start, timer is still 0 and Lerp leaves
		// the rectangles unchanged.
		OutFocusLevelIcon ();
		OutFocusPhaseIcon ();
		
		DeactivateButtons ();
		// Calibrate after the index reset puts card 0 and phase 0 in focus with everything else
		// collapsed.
		Calibrate();
	} 
	
	/// <summary>
	/// Hides and deactivates every level card, phase layer, phase icon, arrow and menu button, and
	/// puts the missions texture back on the button layer; the settings panel, its blocks and the
	/// credits panel are not touched.
	/// </summary>
	void DeactivateButtons () {
		
		for(int i = 0; i < nLevels; i++) {
			levels[i].guiTexture.enabled = false;
			levels[i].guiTexture.color = hideAlpha;
			levels[i].gameObject.SetActive(false);
		}
		
		for(int i=0; i < phaseLayers.Length; i++){
			phaseLayers[i].gameObject.SetActive(false);
			phaseLayers[i].guiTexture.enabled = false;
			phaseLayers[i].guiTexture.color = hideAlpha;
		}
		
		for(int i = 0; i < nPhases; i++) {
			phases[i].guiTexture.color = hideAlpha;
			phases[i].guiTexture.enabled = false;
			phases[i].gameObject.SetActive (false);
		}

		levelForwardArrow.gameObject.SetActive (false);
		levelBackArrow.gameObject.SetActive (false);
		phaseBackArrow.gameObject.SetActive (false);
		phaseForwardArrow.gameObject.SetActive (false);
		missionButton.gameObject.SetActive(false);
		settingsButton.gameObject.SetActive(false);
		creditsButton.gameObject.SetActive (false);

		buttonLayer.guiTexture.texture = missionsLayer;
	}
	
	/// <summary>
	/// Clears the level-picking flags, which sit ahead of bShowPhases and bShowSettings in Update's
	/// chain, and hides every card and the forward level arrow; the back level arrow is left to
	/// DeActivatePhases.
	/// </summary>
	void DeActivateLevels () {
		bChooseLevel = false;
		bShowLevels = false;
		bAtLevels = false;
		
		for(int i = 0; i < nLevels; i++) {
			levels[i].guiTexture.enabled = false;
			levels[i].guiTexture.color = hideAlpha;
			levels[i].gameObject.SetActive(false);
		}
		
		levelForwardArrow.guiTexture.enabled = false;
		levelForwardArrow.guiTexture.color = hideAlpha;
		levelForwardArrow.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Clears the phase flags and hides layers, icons, arrows, both texts and both icons, then
	/// re-reads the unlocked count so locked textures match the manager's current value.
	/// </summary>
	void DeActivatePhases () {
		bShowPhases = false;
		bChoosePhase = false;
		bAtPhases = false;
		
		for(int i=0; i < phaseLayers.Length; i++){
			phaseLayers[i].gameObject.SetActive(false);
			phaseLayers[i].guiTexture.enabled = false;
			phaseLayers[i].guiTexture.color = hideAlpha;
		}
		
		for(int i = 0; i < nPhases; i++) {
			phases[i].guiTexture.color = hideAlpha;
			phases[i].guiTexture.enabled = false;
			phases[i].gameObject.SetActive (false);
		}
		
		levelBackArrow.gameObject.SetActive(false);
		levelBackArrow.guiTexture.enabled = false;
		levelBackArrow.guiTexture.color = hideAlpha;

		phaseBackArrow.gameObject.SetActive(false);
		phaseBackArrow.guiTexture.enabled = false;
		phaseBackArrow.guiTexture.color = hideAlpha;
		phaseForwardArrow.gameObject.SetActive(false);
		phaseForwardArrow.guiTexture.enabled = false;
		phaseForwardArrow.guiTexture.color = hideAlpha;

		selectedPhaseRecord.guiText.enabled = false;
		needWarbucks.guiText.enabled = false;

		Color textColorRec = selectedPhaseRecord.guiText.color;
		textColorRec.a = hideAlpha.a;
		selectedPhaseRecord.guiText.color = textColorRec;
		Color warBucksRec = needWarbucks.guiText.color;
		warBucksRec.a = hideAlpha.a;
		needWarbucks.guiText.color = warBucksRec;
		
		recordWBIcon.guiTexture.enabled = false;
		unlockWBIcon.guiTexture.enabled = false;

		recordWBIcon.guiTexture.color = hideAlpha;
		unlockWBIcon.guiTexture.color = hideAlpha;

		// If the manager reports 0, UnlockedPhases changes nothing and the count stays 0 from this
		// line.
		unlockedPhases = 0;
		UnlockedPhases ();
	}
	
	/// <summary>
	/// Switches to phase picking for the current level. DeActivateLevels must run, since
	/// bShowLevels and bChooseLevel come before bShowPhases in Update and would otherwise keep the
	/// level screen running.
	/// </summary>
	public void ActivatePhases () {
		bInTransition = true;
		bShowPhases = true;
		unlockedPhases = 0;
		UnlockedPhases ();
		DeActivateLevels ();
	}
	
	/// <summary>
	/// Returns to level picking: phaseIndex goes back to the current level's first phase, and
	/// credits, phases and settings are hidden; DeActivateSettings also restores the missions
	/// texture on the button layer.
	/// </summary>
	public void ActivateLevels() {
		bInTransition = true;
		bShowLevels = true;
		phaseIndex = LevelManager_CSharp.Instance.GetLevelStartIndex (levelIndex);
		DeActivateCredits ();
		DeActivatePhases ();
		DeActivateSettings ();
	}
	
	/// <summary>
	/// Swaps the button layer to the settings texture and clears credits, phases and levels;
	/// bShowSettings is last in Update's chain, so every earlier flag must be cleared before
	/// ShowSettingScreen can run.
	/// </summary>
	public void ActivateSettings () {
		buttonLayer.guiTexture.texture = settingsLayer;
		DeActivateCredits ();
		DeActivatePhases ();
		DeActivateLevels ();
		bShowSettings = true;
	}
	
	/// <summary>
	/// Clears both settings flags, restores the missions texture, and hides the panel, the credits
	/// button and every block.
	/// </summary>
	public void DeActivateSettings () {
		bShowSettings = false;
		bAtSettings = false;

		buttonLayer.guiTexture.texture = missionsLayer;
		
		settingScreen.guiTexture.enabled = false;
		settingScreen.guiTexture.color = hideAlpha;
		creditsButton.gameObject.SetActive (false);
		creditsButton.guiTexture.enabled = false;
		creditsButton.guiTexture.color = hideAlpha;

		for (int i = 0; i < musicBlocks.Length; i++) {
			musicBlocks[i].guiTexture.enabled = false;
			musicBlocks[i].guiTexture.color = hideAlpha;
		}
		
		for (int i = 0; i < sfxBlocks.Length; i++) {
			sfxBlocks[i].guiTexture.enabled = false;
			sfxBlocks[i].guiTexture.color = hideAlpha;
		}

		for (int i = 0; i < qualityBlocks.Length; i++) {
			qualityBlocks[i].guiTexture.enabled = false;
			qualityBlocks[i].guiTexture.color = hideAlpha;
		}
	}

	/// <summary>
	/// Replaces the settings content with the credits panel and its back button and dims the inner
	/// border to hideAlpha; no Update flag changes, so this takes effect within the call.
	/// </summary>
	public void ActivateCredits () {

		settingScreen.guiTexture.enabled = false;
		settingScreen.guiTexture.color = hideAlpha;
		creditsButton.gameObject.SetActive (false);
		creditsButton.guiTexture.enabled = false;
		creditsButton.guiTexture.color = hideAlpha;

		buttonLayer.guiTexture.texture = settingsLayer;
		innerBorder.guiTexture.color = hideAlpha;
		
		for (int i = 0; i < musicBlocks.Length; i++) {
			musicBlocks[i].guiTexture.enabled = false;
			musicBlocks[i].guiTexture.color = hideAlpha;
		}
		
		for (int i = 0; i < sfxBlocks.Length; i++) {
			sfxBlocks[i].guiTexture.enabled = false;
			sfxBlocks[i].guiTexture.color = hideAlpha;
		}

		for (int i = 0; i < qualityBlocks.Length; i++) {
			qualityBlocks[i].guiTexture.enabled = false;
			qualityBlocks[i].guiTexture.color = hideAlpha;
		}

		creditsGUI.guiTexture.enabled = true;
		creditsGUI.guiTexture.color = showAlpha;
		creditsBackButton.gameObject.SetActive(true);
		creditsBackButton.guiTexture.enabled = true;

	}

	/// <summary>
	/// Hides the credits panel and back button and restores the inner border to showAlpha, undoing
	/// ActivateCredits' dimming.
	/// </summary>
	public void DeActivateCredits () {
		creditsGUI.guiTexture.enabled = false;
		creditsGUI.guiTexture.color = hideAlpha;

		creditsBackButton.gameObject.SetActive(false);
		creditsBackButton.guiTexture.enabled = false;

		innerBorder.guiTexture.color = showAlpha;
	}
	
	public int GetLevelIndex() {
		return levelIndex;
	}
	
	public int GetPhaseIndex () {
		return phaseIndex;
	}

	/// <summary>
	/// Only enables both circles each frame; their rectangles come from SetCircles.
	/// </summary>
	void CircleAnim () {
		circleBig.guiTexture.enabled = true;
		circleSmall.guiTexture.enabled = true;
	}
	
	public int GetTotalLevels() {
		return nLevels;
	}
	
	public int GetTotalPhases() {
		return nPhases;
	}

	/// <summary>
	/// A value of 1 gives sfx block 0 blankSelectTex and block 1 the plain block; any other value
	/// does the reverse. Needs at least two sfx blocks.
	/// </summary>
	public void SelectSFX () {
		int temp = LevelManager_CSharp.Instance.GetSFX ();
		if (temp == 1) {
			sfxBlocks[0].guiTexture.texture = blankSelectTex;
			sfxBlocks[1].guiTexture.texture = block;

		} else {
			sfxBlocks[0].guiTexture.texture = block;
			sfxBlocks[1].guiTexture.texture = blankSelectTex;

		}
	}

	/// <summary>
	/// Same two-block scheme for music, driven by GetMusic.
	/// </summary>
	public void SelectMusic () {
		int temp = LevelManager_CSharp.Instance.GetMusic ();
		if (temp == 1) {
			musicBlocks[0].guiTexture.texture = blankSelectTex;
			musicBlocks[1].guiTexture.texture = block;
		} else {
			musicBlocks[0].guiTexture.texture = block;
			musicBlocks[1].guiTexture.texture = blankSelectTex;
		}
	}

	/// <summary>
	/// Gives blankSelectTex to the block whose index equals the quality value and the plain block
	/// to all others; a value outside the block range leaves every block plain.
	/// </summary>
	public void SelectQuality () {
		int temp = LevelManager_CSharp.Instance.GetQuality ();
		for (int i = 0; i < qualityBlocks.Length; i++) {
			if (temp == i) {
				qualityBlocks[i].guiTexture.texture = blankSelectTex;
			} else {
				qualityBlocks[i].guiTexture.texture = block;
			}
		}
	}
	
	/// <summary>
	/// Step flags for Update's chain, tested in this order: bInitiate, bMenu, bMissionSelected,
	/// bShowLevels, bChooseLevel, bShowPhases, bChoosePhase, bShowSettings.
	/// </summary>
	private bool bInitiate;
	private bool bMenu;
	private bool bIntro;
	private bool bRunOnce;
	private bool bMissionSelected;
	private bool bShowLevels;
	private bool bShowPhases;
	private bool bChooseLevel;
	private bool bChoosePhase;
	/// <summary>
	/// Direction of the last change, read by OutFocusLevelIcon and OutFocusPhaseIcon to pick which
	/// neighbour is leaving.
	/// </summary>
	private bool bLevelForward;
	private bool bPhaseForward;
	private bool bShowSettings;
	private bool bShowCredits;
	/// <summary>
	/// Set once ShowMenu starts; while true Update enables the two circles each frame.
	/// </summary>
	public bool bShowAnim;
	private int selectionPosition;
	private int levelIndex;
	private int phaseIndex;
	/// <summary>
	/// Count from the manager; phases at this index or later get phaseLocked and stop the forward
	/// phase arrow.
	/// </summary>
	private int unlockedPhases;
	private int nLevels;
	private int nPhases;

	private Vector2 onFocusOffset;
	private Vector2 onFocusSize;
	private Vector2 levelToRightOffset;
	private Vector2 levelToLeftOffset;
	private Vector2 phaseToRightOffset;
	private Vector2 phaseToLeftOffset;
	private Vector3 outFocusPosition;

	/// <summary>
	/// Screen flags: bAtLevels and bAtPhases follow the level and phase screens, bInTransition is
	/// true while a step or focus animation is still running, and bAtSettings is set once the
	/// settings screen is shown.
	/// </summary>
	public bool bAtLevels;
	public bool bAtPhases;
	public bool bInTransition;
	public bool bAtSettings;

	private Transform welcome;
	private Transform outerBorder;
	private Transform innerBorder;
	private Transform buttonLayer;
	private Transform missionButton;
	private Transform settingsButton;
	public Texture2D missionsLayer;
	public Texture2D settingsLayer;
	private Transform settingScreen;
	/// <summary>
	/// Inspector arrays; phaseLayers needs an entry for each level index ShowPhases shows, and
	/// phases holds every phase of every level, addressed by the manager's start and end indices.
	/// </summary>
	public Transform[] levels;
	private Transform backButton;
	private Transform levelForwardArrow;
	private Transform levelBackArrow;
	public Transform[] phaseLayers;
	public Transform[] phases;
	private Transform phaseForwardArrow;
	private Transform phaseBackArrow;
	private Transform creditsButton;
	private Transform creditsGUI;
	private Transform creditsBackButton;
	/// <summary>
	/// Inspector arrays for the settings rows; music and sfx need at least two blocks each.
	/// </summary>
	public Transform[] musicBlocks;
	public Transform[] sfxBlocks;
	public Transform[] qualityBlocks;
	private Transform circleBig;
	private Transform circleSmall;
	private Transform horizLines;
	private Transform vertiLines;
	public Texture2D levelLocked;
	public Texture2D phaseLocked;
	private Transform selectedPhaseRecord;
	private Transform needWarbucks;
	private Transform recordWBIcon;
	private Transform unlockWBIcon;
	private Transform gui_Adjustments;

	private Vector2 adjustOffset;
	private Vector2 adjustSize;
	private Vector2 currScreenSize;
	/// <summary>
	/// Screen size used for the last layout; all offsets and sizes are fractions of it.
	/// </summary>
	private Vector2 layoutSize;
	private Vector2 reScaleValue;
	/// <summary>
	/// Width at the last Calibrate; Update compares the current width against it.
	/// </summary>
	private float prevScreenWidth;
	private Vector2 welcomeOffset;
	private Vector2 welcomeGUISize;
	private Vector2 mBOffset;
	private Vector2 mBGUISize;
	private Vector2 sBOffset;
	private Vector2 sBGUISize;
	private Vector2 bridgeLevelOffset;
	private Vector2 bridgeLevelSize;
	private Vector2 sewerLevelOffset;
	private Vector2 sewerLevelSize;
	private Vector2 backOffset;
	private Vector2 backSize;
	private Vector2 levelForwardArrowOffset;
	private Vector2 arrowSize;
	private Vector2 levelBackArrowOffset;
	private Vector2 phaseArrowSize;
	private Vector2 phaseForwardArrowOffset;
	private Vector2 phaseBackArrowOffset;
	private Vector2 phaseLayerOffset;
	private Vector2 phaseLayerSize;
	private Vector2 phaseFocusOffset;
	private Vector2 phaseFocusSize;
	private Vector2 circleBigPosition;
	private Vector2 circleSmallPosition;
	private Vector2 circleSize;
	private float[] circleSpeedX;
	private float[] circleSpeedY;
	private Vector2 recordOffset;
	private int recordFontSize;
	private Vector2 needWarBucksOffset;
	private Vector2 recordWBSize;
	private Vector2 recordWBOffset;
	private Vector2 unlockWBSize;
	private Vector2 unlockWBOffset;
	private Vector2 settingOffset;
	private Vector2 settingSize;
	private float musicOffsetY;
	private float[] musicOffsetX;
	private float sfxOffsetY;
	private float[] sfxOffsetX;
	private Vector2 soundSize;
	private float qualityOffsetY;
	private float[] qualityOffsetX;
	private Vector2 qualitySize;
	public Texture2D blankSelectTex;
	public Texture2D block;
	private float spacing;
	private Vector2 creditsButtonOffset;
	private Vector2 creditsButtonSize;
	private Vector2 creditsLayerSize;
	private Vector2 creditsBackOffset;
	private Vector2 creditsLayerOffset;
	private GUITexture[] childLayers;

	/// <summary>
	/// Colours sharing alpha's RGB, set in Start: hideAlpha at -0.3, showAlpha at 0.65 and
	/// unselectAlpha at 0.45.
	/// </summary>
	private Color hideAlpha;
	private Color showAlpha;
	private Color phaseShowAlpha;
	private Color unselectAlpha;
	private Color lowerAlpha;
	/// <summary>
	/// Per-frame Lerp factor set in Update; 0 until the first Update runs.
	/// </summary>
	private float timer;
	/// <summary>
	/// Grey, (0.5, 0.5, 0.5, 1): the source RGB for the alpha variants and the reset colour for
	/// this texture.
	/// </summary>
	private Color alpha = Color.grey;
}
