using UnityEngine;

/// <summary>
/// Reads touches for the 3D start screen and the GUI menu, switching on whether the camera is at
/// the menu.
/// </summary>
public class Menu_TouchMaster_CSharp : MonoBehaviour {
 
	public bool bGoMenu;
	
	public bool bGoUpgrade;
	
	public bool bGoQuit;
	
	public bool bStopHighlight;
	
	public bool bIsTouching;
	
	public bool bIsGUITouch;
	
	private bool bCameraOnTheMove;
	
	private Touch currTouch;
	
	private Vector3 prevCamPosition;
	
	private Ray physicsRay;
	
	private RaycastHit hit;
	
	//Menu Bike
	private Transform menuBike;
	
	private MenuBike_Animation_CSharp menuBikeScript;
	
	private Vector2 touchBeginPosition;
	
	public bool bCouldRotate;
	
	/// <summary>
	/// Radians per pixel of horizontal swipe; a 250 pixel swipe turns the bike 1 radian.
	/// </summary>
	private const float rotationFactor = 0.004f;
	
	private Quaternion rotate;

	//Button Highlights
	private Vector3 targetScale;
	
	private Vector3 normalScale;
	
	private float idleTime;
	
	private float timer;
	
	private float speed;
	
	public bool bBlink;
	
	
	private static Menu_TouchMaster_CSharp instance;

	private Menu_TouchMaster_CSharp()
	{
	}

 	/// <summary>
 	/// Looked up lazily and cached; returns null if no instance is in the scene.
 	/// </summary>
 	public static Menu_TouchMaster_CSharp Instance
 	{
     	get 
     	{
         if (instance == null)
         {
             instance = FindObjectOfType(typeof(Menu_TouchMaster_CSharp)) as Menu_TouchMaster_CSharp;
         }
         return instance;
     }
 	}
	
	
	void Start () {
	
		bGoMenu = bGoUpgrade = bGoQuit = false;
		
		bIsTouching = false;
		
		bStopHighlight = false;
		
		bCouldRotate = false;
		
		prevCamPosition = Camera.main.transform.position;
		
		targetScale = new Vector3(1.14f,1.14f,1.14f);
		
		normalScale = new Vector3 (1,1,1);
		
		timer = 0;
		
		idleTime = 2;
		
		bBlink = false;

	}
	
	void Update()
	{
		if(MenuCamera_CSharp.Instance.bAtMenu)
			GUIRayCast();
		else
			MenuRayCast();
		
		// Lerp factor for button highlight scaling, about five times frame time.
		speed = Time.deltaTime * 5;
	
	}
	
	void MenuRayCast()
	{
		//Check if theres a touch
		if(Input.touches.Length == 1)
		{
			timer = 0f;
			
			currTouch = Input.GetTouch(0);//Get current touch
			
			physicsRay = Camera.main.ScreenPointToRay(currTouch.position);//create ray to present position, used for hover detection
			
			
			// Buttons react only while the camera rests at its initial position.
			if(MenuCamera_CSharp.Instance.bAtInitial)
				bIsTouching = true;
			else
				bIsTouching = false;
			
			//Check if finger is no longer on screen
			if(currTouch.phase == TouchPhase.Ended){
				
				// Choices are made on release, not on press, so sliding off a button avoids it.
				if(MenuCamera_CSharp.Instance.bAtInitial && bIsTouching){
					
					//Create an infinite Raycast then check for hit
					if(Physics.Raycast(physicsRay, out hit , Mathf.Infinity))
					{
						if(hit.collider.gameObject.CompareTag("Start")){
							// The three navigation flags are kept mutually exclusive.
							bGoUpgrade = bGoQuit = false;
							
							bGoMenu = true;
						}
						else if(hit.collider.gameObject.CompareTag("Buy Warbike")){
							Application.OpenURL("market://details?id=com.example.WARBIKEFUL");
						}
						else if(hit.collider.gameObject.CompareTag("Quit")){
							bGoMenu = bGoUpgrade = false;
							
							bGoQuit = true;
						}
					}	
					
					bStopHighlight = true;
					
					//disable raycast
					bIsTouching = false;
					
				}
				
				//Check if the bike has been rotated
				if(bCouldRotate){
					// Releasing after a drag hands the bike back to its own animation.
					bCouldRotate = false;
					
					menuBikeScript.bRotate = true;
				}
			}
			
			//check if finger is on screen else the user might be expecting to rotate
			else if(currTouch.phase == TouchPhase.Began){
				
				//check if there's a hit
				if(Physics.Raycast(physicsRay, out hit , Mathf.Infinity))
				if(hit.collider.gameObject.CompareTag("MenuBike")){
					
					//record the collided object, will be used in rotation
					menuBike = hit.collider.gameObject.transform;
					
					//record the begin of the swipe
					touchBeginPosition = currTouch.position;
					
					bCouldRotate = true;
					
					//Get a reference to the collided object's Animation script
					menuBikeScript = menuBike.GetComponent<MenuBike_Animation_CSharp>();
					
					//Pause all other animations
					//***else the object will be have animation conflicts***
					menuBikeScript.bRotate = false;
				}
			}
			
			//if finger is dragging then rotate the object
			else if(currTouch.phase == TouchPhase.Moved)
			if(bCouldRotate){
				//get the x (horizontal) coordinates of the swipe
				float swipeRange = touchBeginPosition.x - currTouch.position.x;
				
				//solve for the rotation degree rotation
				float rotateDegree = rotationFactor * swipeRange;
				
				//rotate the object
				menuBike.RotateAround(Vector3.up, rotateDegree); 
				
				//record the new touch position in order to use it in the next frame 
				touchBeginPosition = currTouch.position;
				
				
			}
			
			//Check the button  being touched
			ReacttoCollision();
		}
		else{//executed if no finger is on screen
			//count the time
			timer += Time.deltaTime;
			
			bStopHighlight = true;
			
			bIsTouching = false;
		}
		
		//Blink main menu logo if the user is idle
		if (timer > idleTime)
			bBlink= true;
		else
			bBlink= false;
		
	}
	
	
	//Check for collisions 
	void ReacttoCollision()
	{
		if(bIsTouching){
			if(Physics.Raycast(physicsRay, out hit , Mathf.Infinity))
			{
				if(hit.collider.gameObject.CompareTag("Start") || hit.collider.gameObject.CompareTag("Quit")){
					
					//activate the renderer of the highlight texture
					hit.collider.gameObject.transform.FindChild("Touch Highlight").transform.renderer.enabled = true;
					
					bStopHighlight = false;
				
					//highlight the main button
					hit.collider.gameObject.transform.parent.transform.localScale = Vector3.Lerp(
												hit.collider.gameObject.transform.parent.transform.localScale, 
												targetScale, speed );
				}
				
				else{
					bStopHighlight = true;
					bIsTouching = false;
				}
			}
			else
			{
				bStopHighlight = true;
				bIsTouching = false;
			}
		}
		
	}
	
	void GUIRayCast()
	{
		// Caches the touch that GUI buttons read through GetCurrentTouch.
		if(Input.touches.Length == 1){
			currTouch = Input.GetTouch(0);//Get current touch
			
			bIsGUITouch = true;
		}
		else
			bIsGUITouch = false;
	}
	
	public Touch GetCurrentTouch()
	{
		return currTouch;
	}

}
