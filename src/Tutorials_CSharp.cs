/*
 * Holds the scene's tutorial overlays, ten full-screen GUITexture children found by name in Start,
 * and shows them on request. Start sizes and places the overlays for the current screen, then
 * hides them all. Each Start or Show method sets its flag, enables one overlay and raises it to
 * half opacity, while StopTutorial unfreezes time, restores the pause button and hides every
 * overlay again. Update recalibrates when the screen width changes. Start must run before any
 * other method here, because the overlay fields and the level manager are only assigned there.
 */
using UnityEngine;

public class Tutorials_CSharp : MonoBehaviour {

	/// <summary>
	/// Cached by Instance and filled only by that getter's scene lookup.
	/// </summary>
	private static Tutorials_CSharp instance;

	private Vector2 layout;
	private float prevScreenWidth;

	private Transform gui_Swipe;
	private Transform gui_Rocket;
	private Transform gui_MP;
	private Transform gui_SingleDrone;
	public Texture2D shootDroneTex;
	private Transform gui_Multiple;
	
	private Transform gui_Ramp;
	public Texture2D shootRampTex;
	
	private Transform gui_Acceltron;
	
	private Transform gui_explain;
	
	private Transform gui_Boost_Explain;
	private Transform gui_Brake_Explain;
	
	private GUITexture[] childLayers;

	private Color hideAlpha;
	private Color showAlpha;

	public bool bSwipe;
	public bool bRocket;
	public bool bMP;
	public bool bShootDrone;
	public bool bMultipleDrones;
	public bool bRamp;
	public bool bAcceltron;
	public bool bHUDexplain;
	public bool bBoostExplain;
	public bool bBrakeExplain;
	
	private LevelManager_CSharp lvlMgrSingleton;
	

	/// <summary>
	/// Private, so other code cannot build one with new; Unity still creates the component when it
	/// is attached to an object.
	/// </summary>
	Tutorials_CSharp () { }

	
	/// <summary>
	/// SINGLETON Implementation
	/// </summary>
	public static Tutorials_CSharp Instance 
	{
		// Searches the scene on first use and caches the result; while no such object exists it
		// returns null and searches again on the next call.
		get 
		{
			if ( instance == null )
				instance = FindObjectOfType ( typeof ( Tutorials_CSharp ) ) as Tutorials_CSharp;

			return instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		lvlMgrSingleton = LevelManager_CSharp.Instance;
		
		gui_Swipe = transform.FindChild ("GUI_SwipeToDodge");
		gui_Rocket = transform.FindChild ("GUI_Rocket");
		gui_MP = transform.FindChild ("GUI_MovingPlatform");
		gui_SingleDrone = transform.FindChild ("GUI_SingleDrone");
		gui_Multiple = transform.FindChild ("GUI_MultipleDrones");
		gui_Ramp = transform.FindChild ("GUI_RampHanger");
		gui_Acceltron = transform.FindChild ("GUI_Acceltron");
		gui_explain = transform.FindChild ("GUI_HUD explain");
		gui_Boost_Explain = transform.FindChild ("GUI_BoostExplain");
		gui_Brake_Explain = transform.FindChild ("GUI_BrakeExplain");

		// Both colours are grey; only alpha differs, with 0 hiding an overlay and 0.5 showing it
		// at half opacity.
		hideAlpha = Color.grey;
		showAlpha = Color.grey;
		hideAlpha.a = 0.0f;
		showAlpha.a = 0.5f;

		// Every named child must exist, or these calls fail on the missing transform.
		Calibrate ();
		DeActivateTutorial();
	}	
	
	void CheckForResolutionChange () 
	{

		// Only the width is compared, so a change of height alone does not trigger a
		// recalibration.
		if ( prevScreenWidth != Screen.width ) 
		{
			layout = new Vector2 ( Screen.width, Screen.height );
			Calibrate ();
		}

	}

	// Update is called once per frame
	void Update () 
	{
		CheckForResolutionChange ();
	}
	
	private void Calibrate () 
	{
		layout = new Vector2 ( Screen.width, Screen.height );
		SetLayoutSizes ();
		prevScreenWidth = layout.x;
		// GUITexture positions are viewport coordinates, so x and y of zero anchor each overlay at
		// the lower-left corner, and z sets the draw order.
		gui_Swipe.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Rocket.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_MP.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_SingleDrone.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Multiple.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Ramp.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Acceltron.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Boost_Explain.localPosition = new Vector3(0.0f,0.0f,10.0f);
		gui_Brake_Explain.localPosition = new Vector3(0.0f,0.0f,10.0f);

	}

	private void SetLayoutSizes () 
	{
		// On a 1280x720 screen this gives Rect(0,0,1280,720), so each overlay covers the whole
		// screen from its anchor.
		Rect newPos = new Rect ( 0.0f, 0.0f, layout.x, layout.y );


		gui_Swipe.guiTexture.pixelInset = newPos;
		gui_Rocket.guiTexture.pixelInset = newPos;
		gui_MP.guiTexture.pixelInset = newPos;
		gui_SingleDrone.guiTexture.pixelInset = newPos;
		gui_Multiple.guiTexture.pixelInset = newPos;
		gui_Ramp.guiTexture.pixelInset = newPos;
		gui_Acceltron.guiTexture.pixelInset = newPos;
		gui_explain.guiTexture.pixelInset = newPos;
		gui_Boost_Explain.guiTexture.pixelInset = newPos;
		gui_Brake_Explain.guiTexture.pixelInset = newPos;
	}
	
	void DeActivateTutorial()
	{
		// Fetched again on each call; it covers every GUITexture under this object, not only the
		// named ones.
		childLayers = GetComponentsInChildren<GUITexture>();	
		
		foreach(GUITexture itsChild in childLayers)
		{
			itsChild.enabled = false;
			itsChild.color = hideAlpha;
		}
		
		// Clearing every flag here ends all tutorials together, not only the one last shown.
		bSwipe = false;
		bRocket = false;
		bMP = false;
		bShootDrone = false;
		bMultipleDrones = false;
		bRamp = false;
		bAcceltron = false;
		bHUDexplain = false;
		bBoostExplain = false;
		bBrakeExplain = false;
	}
	
	/// <summary>
	/// Each Start method enables only its own overlay and leaves the others as they are.
	/// </summary>
	public void StartSwipeTutorial()	// triggered
	{
		bSwipe = true;
		gui_Swipe.guiTexture.enabled = true;
		gui_Swipe.guiTexture.color = showAlpha;
	}
	
	public void StopTutorial()			// trigger immediately after swipe tutorial completed
	{
		lvlMgrSingleton.UnFreezeTime();
		GUITex_CSharp.Instance.EnablePauseButton();
		DeActivateTutorial();
	}
	
	
	public void StartRocketTutorial()
	{
		bRocket = true;
		gui_Rocket.guiTexture.enabled = true;
		gui_Rocket.guiTexture.color = showAlpha;
	}
	
	public void StartMPTutorial()
	{
		bMP = true;
		gui_MP.guiTexture.enabled = true;
		gui_MP.guiTexture.color = showAlpha;
	}
	
	public void StartDroneTutorial()
	{
		bShootDrone = true;
		gui_SingleDrone.guiTexture.enabled = true;
		gui_SingleDrone.guiTexture.color = showAlpha;
	}
	
	/// <summary>
	/// Swaps the single-drone texture without enabling the overlay, so the change shows only if
	/// StartDroneTutorial already displayed it; DeActivateTutorial does not restore the earlier
	/// texture.
	/// </summary>
	public void AfterLockTutorial()
	{
		bShootDrone = true;
		gui_SingleDrone.guiTexture.texture = shootDroneTex;
	}
	
	public void ShowMultipleDronesTutorial()
	{
		bMultipleDrones = true;
		gui_Multiple.guiTexture.enabled = true;
		gui_Multiple.guiTexture.color = showAlpha;
	}
	
	public void StartRampTutorial()
	{
		bRamp = true;
		gui_Ramp.guiTexture.enabled = true;
		gui_Ramp.guiTexture.color = showAlpha;
	}
	
	/// <summary>
	/// Does the same as AfterLockTutorial, but for the ramp overlay.
	/// </summary>
	public void AfterRampLockTutorial()
	{
		bRamp = true;
		gui_Ramp.guiTexture.texture = shootRampTex;
	}
	
	public void StartAcceltronTutorial()
	{
		bAcceltron = true;
		gui_Acceltron.guiTexture.enabled = true;
		gui_Acceltron.guiTexture.color = showAlpha;
	}
	
	public void StartExplainTutorial()
	{
		bHUDexplain = true;
		gui_explain.guiTexture.enabled = true;
		gui_explain.guiTexture.color = showAlpha;
	}
	
	public void StartBoostTutorial()
	{
		bBoostExplain = true;
		gui_Boost_Explain.guiTexture.enabled = true;
		gui_Boost_Explain.guiTexture.color = showAlpha;
	}
	
	public void StartBrakeTutorial()
	{
		bBrakeExplain = true;
		gui_Brake_Explain.guiTexture.enabled = true;
		gui_Brake_Explain.guiTexture.color = showAlpha;
	}
	
}
