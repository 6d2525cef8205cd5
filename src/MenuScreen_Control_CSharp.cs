/*
 * Runs a staged fade-in of a menu made of child renderers, one step per frame from Update. Start
 * caches named children, hides every tinted layer and disables the button colliders. The welcome
 * stage fades the welcome and inner border layers in and out, then hands off to the borders stage,
 * which hands off to the intro stage. Missions and intro can also be started from outside through
 * the public Activate methods. The stages share currAlpha and showAlpha, and each resets them
 * before handing off. While the camera script reports bAtStart, everything is forced back to
 * hidden.
 */
using UnityEngine;

public class MenuScreen_Control_CSharp : MonoBehaviour {
	
	
	private Transform welcome;
	private Transform innerBorder;
	private Transform playGame;
	private Transform backButton;
	private Transform title;
	private Transform missionButton;
	private Transform introButton;
	private Transform outerLayer;
	private Transform outerLayer1;
	private Transform menuLayer;
	private Transform missionBridge;
	
	/// <summary>
	/// Both are grey; Start sets alpha to 0 for hideAlpha and 0.7 for showAlpha. currAlpha is the
	/// animated tint. fullAlpha keeps 0.7 so showAlpha can be restored after WelcomeScreen sets it
	/// to 0.
	/// </summary>
	private Color hideAlpha;
	private Color showAlpha;
	private Color currAlpha;
	private Color fullAlpha;
	
	private MenuCamera_CSharp camScript;
	private Vector2 textureTiling;
	
	/// <summary>
	/// Update runs only the first true flag, in the order welcome, borders, intro, missions.
	/// </summary>
	private bool bActivateWelcomeScreen;
	private bool bActivateBorders;
	private bool bActivateIntro;
	private bool bActivateMissions;
	
	private Renderer[] childLayers;
	
	// Use this for initialization
	void Start () 
	{
		bActivateWelcomeScreen = false;
		bActivateBorders = false;
		bActivateIntro = false;
		
		// Start needs an object named "Main Camera" that carries MenuCamera_CSharp.
		camScript = GameObject.Find("Main Camera").transform.GetComponent<MenuCamera_CSharp>();
		menuLayer = transform.FindChild("Menu Layer").transform;
		welcome = transform.FindChild("Welcome").transform;
		innerBorder = transform.FindChild("Inner Border").transform;
		playGame = transform.FindChild("Play Game").transform;
		backButton = transform.FindChild("Back Button").transform;
		missionButton = transform.FindChild("Menu Buttons/Mission Button Text").transform;
		introButton = transform.FindChild("Menu Buttons/Intro Button Text").transform;
		outerLayer = transform.FindChild("Outer Border").transform;
		outerLayer1 = transform.FindChild("Outer Border 1").transform;
		missionBridge = transform.FindChild("Mission Bridge").transform;
		title = transform.FindChild("Title").transform;
		
		hideAlpha = Color.grey;
		showAlpha = Color.grey;
		hideAlpha.a = 0f;
		showAlpha.a = .7f;
		
		currAlpha = hideAlpha;
		fullAlpha = showAlpha;
		
		childLayers = GetComponentsInChildren<Renderer>();
		
		// Renderers named Circle, Circle2 or Line keep their material tint; every other child
		// starts fully transparent.
		foreach(Renderer child in childLayers)
		{
			child.enabled = true;
			
			if ( child.transform.name != "Circle" && child.transform.name != "Circle2" &&
				child.transform.name != "Line" )
				child.material.SetColor("_TintColor", hideAlpha);
		}
		
		// Buttons stay unclickable until the stage that shows them enables their collider.
		backButton.collider.enabled = false;
		missionButton.collider.enabled = false;
		introButton.collider.enabled = false;
		
		textureTiling = new Vector2(-1, -1);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This reset runs before the stage dispatch below, so while bAtStart stays true, a flag
		// set by an Activate call is cleared before its stage can run.
		if ( camScript.bAtStart )
		{
			bActivateWelcomeScreen = false;
			bActivateBorders = false;
			bActivateIntro = false;
			bActivateMissions = false;
			
			hideAlpha.a = 0;
			showAlpha.a = fullAlpha.a;
			currAlpha.a = 0;
			
			childLayers = GetComponentsInChildren<Renderer>();
			
			foreach(Renderer child in childLayers)
			{				
				if ( child.transform.name != "Circle" && child.transform.name != "Circle2" &&
					child.transform.name != "Line" )
					child.material.SetColor("_TintColor", hideAlpha);
			}
			
			backButton.collider.enabled = false;
			missionButton.collider.enabled = false;
			introButton.collider.enabled = false;
			
		}		
		
		
		if ( bActivateWelcomeScreen  )
		{	
			WelcomeScreen();						
		}
		else if ( bActivateBorders )
		{
			ShowBorders();			
		}
		else if ( bActivateIntro )
		{
			ShowIntro();
		}
		else if ( bActivateMissions )
		{
			ShowMissions();				
		}

				
		
	}
	
	void WelcomeScreen()
	{				
		outerLayer.renderer.material.SetColor("_TintColor", fullAlpha);	
		
		// Lerp only approaches its target, so the fade stops within 0.05 of it. At 60 fps the
		// factor is about 0.0083 per frame, so rising from 0 to 0.65 takes roughly 315 frames,
		// about 5.3 seconds.
		if ( currAlpha.a < showAlpha.a - .05f  )
			currAlpha.a = Mathf.Lerp(currAlpha.a, showAlpha.a, Time.deltaTime/2);
		else
		{
			// With the target now 0, the condition above becomes currAlpha < -0.05 and is never
			// true. Later frames stay in this fade-out branch.
			showAlpha.a = 0;
			currAlpha.a = Mathf.Lerp(currAlpha.a,showAlpha.a, Time.deltaTime * 2);
			
			// The fade-out ends below 0.02. showAlpha is then restored to 0.7 for the next stage.
			if ( currAlpha.a < showAlpha.a + .02f )
			{
				currAlpha.a = 0;
				showAlpha.a = fullAlpha.a;
				bActivateWelcomeScreen = false;
				bActivateBorders = true;	
			}
			
		}
		
		welcome.renderer.material.SetColor("_TintColor", currAlpha);
		innerBorder.renderer.material.SetColor("_TintColor", currAlpha);
		
	}
	
	void ShowBorders()
	{	
		textureTiling = new Vector2(-1, 1);
		outerLayer1.renderer.material.mainTextureScale = textureTiling;
		innerBorder.renderer.material.mainTextureScale = textureTiling;
		
		// innerBorder is hidden here, but it is overwritten by the currAlpha tint below in the
		// same frame.
		welcome.renderer.material.SetColor("_TintColor", hideAlpha);
		innerBorder.renderer.material.SetColor("_TintColor", hideAlpha);
		
			
		currAlpha.a = Mathf.Lerp(currAlpha.a, showAlpha.a, Time.deltaTime * 1.5f);
		
		
		backButton.renderer.material.SetColor("_TintColor", currAlpha);
		introButton.renderer.material.SetColor("_TintColor",currAlpha);
		introButton.FindChild("Intro Button").renderer.material.SetColor("_TintColor",currAlpha);
		missionButton.renderer.material.SetColor("_TintColor",currAlpha);
		missionButton.FindChild("Mission Button").renderer.material.SetColor("_TintColor",currAlpha);
		outerLayer1.renderer.material.SetColor("_TintColor", currAlpha);
		innerBorder.renderer.material.SetColor("_TintColor", currAlpha);
			
		
		// Once the buttons are close to full, the back button becomes clickable and the intro
		// stage starts next frame.
		if ( currAlpha.a > showAlpha.a - .05f )
		{					
			currAlpha.a = 0;
			showAlpha.a = fullAlpha.a;
			backButton.collider.enabled = true;
			bActivateBorders = false;
			bActivateIntro = true;			
		}
		
	}
	
	void ShowIntro()
	{
		textureTiling = new Vector2(-1, 1);
		// The mission button stays disabled during the fade. Both buttons are re-enabled together
		// when it completes.
		missionButton.collider.enabled = false;
		playGame.renderer.material.SetColor("_TintColor",hideAlpha);
		missionBridge.renderer.material.SetColor("_TintColor", hideAlpha);
		menuLayer.renderer.material.mainTextureScale = textureTiling;
		outerLayer1.renderer.material.mainTextureScale = textureTiling;
		innerBorder.renderer.material.mainTextureScale = textureTiling;
		
		currAlpha.a = Mathf.Lerp(currAlpha.a, showAlpha.a, Time.deltaTime * 2);
		introButton.FindChild("Intro StoryBoard").renderer.material.SetColor("_TintColor", currAlpha);
		menuLayer.renderer.material.SetColor("_TintColor", currAlpha);
		outerLayer1.renderer.material.SetColor("_TintColor", currAlpha);
		innerBorder.renderer.material.SetColor("_TintColor", currAlpha);
		
		
		if ( currAlpha.a > showAlpha.a - .05f )
		{					
			currAlpha.a = 0;
			showAlpha.a = fullAlpha.a;
			introButton.collider.enabled = true;
			missionButton.collider.enabled = true;
			// No further flag is set, so the sequence stops here until an Activate call.
			bActivateIntro = false;
		}
	}
	
	void ShowMissions()
	{
		textureTiling = new Vector2(-1, -1);
		introButton.collider.enabled = false;
		outerLayer1.renderer.material.SetColor("_TintColor", hideAlpha);
		introButton.FindChild("Intro StoryBoard").renderer.material.SetColor("_TintColor", hideAlpha);
		innerBorder.renderer.material.SetColor("_TintColor", hideAlpha);
		menuLayer.renderer.material.SetColor("_TintColor", hideAlpha);
		outerLayer1.renderer.material.mainTextureScale = textureTiling;
		innerBorder.renderer.material.mainTextureScale = textureTiling;
		menuLayer.renderer.material.mainTextureScale = textureTiling;
		
		currAlpha.a = Mathf.Lerp(currAlpha.a, showAlpha.a, Time.deltaTime * 1.5f);
	
		outerLayer1.renderer.material.SetColor("_TintColor", currAlpha );
		innerBorder.renderer.material.SetColor("_TintColor", currAlpha );
				
		menuLayer.renderer.material.SetColor("_TintColor", currAlpha);
		playGame.renderer.material.SetColor("_TintColor", currAlpha);
		// Multiplying a Color scales all four channels. Grey 0.5 becomes 0.6, and the alpha ends
		// near 0.78 instead of 0.7.
		missionBridge.renderer.material.SetColor("_TintColor", currAlpha * 1.2f);
		
		if ( currAlpha.a > showAlpha.a - .05f )
		{					
			currAlpha.a = 0;
			showAlpha.a = fullAlpha.a;
			// Only the intro button is re-enabled. The mission collider is left in whatever state
			// it already had.
			introButton.collider.enabled = true;
			bActivateMissions = false;
		}
	}
	
	/// <summary>
	/// Each Activate method only sets its flag. If several flags are true, Update's order decides
	/// which stage runs first.
	/// </summary>
	public void ActivateWelcomeScreen()
	{
		bActivateWelcomeScreen = true;
	}
	
	public void ActivateMissions()
	{
		bActivateMissions = true;
	}
	
	public void ActivateIntro()
	{
		bActivateIntro = true;
	}
}
