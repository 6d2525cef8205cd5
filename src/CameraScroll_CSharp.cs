using UnityEngine;
using System;

/// <summary>
/// A follow camera that lerps toward a goal offset from the target, clamped to the level bounds,
/// and that also controls the music.
/// </summary>
public class CameraScroll_CSharp : MonoBehaviour
{
	/// <summary>
	/// A singleton found in the scene on first use; it returns null if none exists.
	/// </summary>
	private static CameraScroll_CSharp instance;

	//The camera's default depth from the track
	public float distance = 13.0f;

	//The speed at which the current position drags/changes to its goal position
	public float springiness = 8.0f;

	//Height of the camera
	public float heightOffset = 10.0f;
	
	//Local Z-axis offset for the camera
	public float backOffset = 7.0f;

	//New target reference
	public Transform newTarget;
	
	//Save a reference to whatever's our current target
	private Transform target;

	//Level bounds
	private LevelAttributes_CSharp levelAttributes;

	//Level bounds
	private Rect levelBounds;

	//Make sure the camera doesn't lock onto certain targets
	private bool targetLock = true;

	//Saves the previous interpolation setting when we change the rigidbody interpolate
	private RigidbodyInterpolation savedInterpolationSetting;

	//Keeping a reference to any targets that have a rigidbody
	private Rigidbody targetRigidbody;

	//Toggle for background music
	private bool bIsMusicOn;

	//Integer to select a random background music track
	private int i;

	//Screen shot counter
	private int shotNumber;

	//Flag for volume
	private bool bIsSet;

	//Camera field of view factor
	private float camFOVFactor = 104.34f;


	//Singleton instance for the camera
    private CameraScroll_CSharp()
    {

    }
	
	//Singleton for the camera
    public static CameraScroll_CSharp Instance
    {
        get
        {
            //Find the instance if none is stored yet
            if (instance == null)
            {
                // Finding the object on first use means the camera does not have to register
                // itself.
                instance = FindObjectOfType(typeof(CameraScroll_CSharp)) as CameraScroll_CSharp;
            }

            //Return the instance
            return instance;
        }
    }

	// Awake function
	void Awake()
	{
		//Camera music
		audio.enabled = true;
		
		//Setting flag
		bIsSet = false;
		
		//Volume set off
		audio.volume = 0;
		
		//Get access to the attributes from the LevelAttributes_CSharp script
		levelAttributes = LevelAttributes_CSharp.GetInstance();

		//Get the LevelAttributes dimensions
		levelBounds = levelAttributes.bounds;

		//Specify various rigidbody options
		SetTarget(newTarget);

		//Music is on
		bIsMusicOn = true;

		//Getting random track music
		i = UnityEngine.Random.Range(0, 3);

		//Access the array from the AudioHolder_CSharp instance
		audio.clip = AudioHolder_CSharp.Instance.backgroundMusic[i];

		//Initial count
		shotNumber = 1;

		//Setting the default dark green color to the camera background
		transform.camera.backgroundColor = new Color(0.196f, 0.227f, 0.13f, 1f);

		//Perform this
		SetFOV();
	}

	//Turn on/off music
	void MusicToggle()
	{
		//Checking value of music in the level manager
		int temp = LevelManager_CSharp.Instance.GetMusic();

		//If music is on then have it play
		if(temp == 1)
		{
			// Values other than 1 and 0 leave the volume unchanged.
			transform.audio.volume = 0.06f;
		}

		//Mute music
		else if(temp == 0)
		{
			transform.audio.volume = 0;
		}

		//Have music on at the start of game
		if(LevelManager_CSharp.Instance.GetLevelStart()== true)
		{
			// Music plays only while the level has started.
			audio.enabled = true;
		}

		//Turn off music
		else
		{
			audio.enabled = false;
		}
	}

	//Set target and snap that target
	public void SetTarget(Transform newTarget, bool snap)
	{
		//Use a rigidbody to restore the default interpolation option of whatever object we change the target to if it's still around
		if(target)
		{
			// Restores the previous target's original interpolation before switching targets.
			targetRigidbody = target.GetComponent<Rigidbody>();
			if(targetRigidbody)
			{
				targetRigidbody.interpolation = savedInterpolationSetting;
			}
		}
		
		//Setting the target to the new target we want
		target = newTarget;
		// A null target is allowed; GetGoalPosition then keeps the camera still.
		if(target)
		{
			targetRigidbody = target.GetComponent<Rigidbody>();
			if(targetRigidbody)
			{
				savedInterpolationSetting = targetRigidbody.interpolation;
				// Interpolation keeps a physics-driven target from appearing jittery under the
				// per-frame camera.
				targetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		//Checking for a snap and bypassing the springiness
		if(snap)
		{
			// Snapping skips the LateUpdate lerp.
			transform.position = GetGoalPosition();   
		}
	}

	//Set the target when the game starts
	public void SetTarget(Transform newTarget)
	{
		//Call the SetTarget function to initiate the target
		SetTarget(newTarget, false);
	}

	//Get the current target
	public Transform GetTarget()
	{
		// Can be null.
		return target;
	}

	// Update function
	void Update()
	{
		//Make the music toggle function to stop music when the game has started
		MusicToggle();

		//Only for developers
		if(Input.GetButtonUp("Enter"))
		{
			//To take a screenshot
			Application.CaptureScreenshot("ScreenShots/random" + shotNumber.ToString() + ".png", 2);
			
			// Count increment for the naming
			shotNumber++;
		}           
	}

	// LateUpdate function
	void LateUpdate()
	{
		//Calculate where the camera should end up
		Vector3 goalPosition = GetGoalPosition();

		//Smoothly go there
		transform.position = Vector3.Lerp(transform.position, goalPosition, Time.deltaTime * springiness);
	}

	//Where the camera should go
	public Vector3 GetGoalPosition()
	{
		// With no target, returning the current position holds the camera in place.
		if(target == null)
		{
			return transform.position;
		}

		//Depth factor applied to the camera distance
		float percentToReset = 1.7f;

		//Lead target slightly forward, but only a little bit so that the track stays within the game camera
		float leadTargetBy = 0.0f;

		//Vector2 value for the limit velocities of target lock
		Vector2 limitTargetVelocity = new Vector2(0.0f, 0.0f);

		//Camera move position
		Vector3 position;
		
		//Always shift camera off to the left and up
		Vector3 posOffset = new Vector3(-backOffset, heightOffset, 0);	
					
		//Add all the offsets in order to calculate our final goal position and set the distance from the camera to the target
		position = target.position + posOffset;
		// Z is absolute, not relative to the target: with distance 13 it is -22.1.
		position.z = -distance * percentToReset;

		//Add the final offsetting for the camera
		Vector3 targetPlayerOffset = Vector3.zero;
		
		//Calculate how much ahead we should lead the target by finding the target's velocity

		//Get a rigidbody on it
		Rigidbody targetRigidbody = target.GetComponent<Rigidbody>();
		if(targetRigidbody)
		{
			//Track velocity for bound checking
			targetPlayerOffset = targetRigidbody.velocity;
		}

		// leadTargetBy and the limits are both 0, so the lead is always zero.
		Vector3 velocityLead = targetPlayerOffset * leadTargetBy;
		velocityLead.x = Mathf.Clamp(velocityLead.x, -limitTargetVelocity.x, limitTargetVelocity.x);
		velocityLead.y = Mathf.Clamp(velocityLead.y, -limitTargetVelocity.y, limitTargetVelocity.y);
		velocityLead.z = 0.0f;   
		position += velocityLead;
		
		//Bound the camera position
		Vector3 adjustScreenBy = Vector3.zero;
			
		//Save our current camera position
		Vector3 prevCameraPosition = transform.position;
		// The camera is moved temporarily so the viewport conversions reflect the candidate
		// position, and restored before returning.
		transform.position = position;

		//Get bounds which we'll account for
		Vector3 currBound = camera.WorldToViewportPoint(target.position);
		// The top-right viewport corner at the target's depth gives the visible world edge; a
		// negative difference pulls the camera back inside xMax and yMax.
		Vector3 rightBound = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, currBound.z));
		adjustScreenBy.x = Mathf.Min(levelBounds.xMax - rightBound.x, 0);
		adjustScreenBy.y = Mathf.Min(levelBounds.yMax - rightBound.y, 0);
		position += adjustScreenBy;
		transform.position = position;
			   
		//Now do the left and bottom
		Vector3 leftBound = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, currBound.z));
		// The bottom-left corner is checked second, so the min edges win when the view is larger
		// than the bounds.
		adjustScreenBy.x = Mathf.Max(levelBounds.xMin - leftBound.x, 0);
		adjustScreenBy.y = Mathf.Max(levelBounds.yMin - leftBound.y, 0);
		position += adjustScreenBy;
		// The restore is required, because the actual movement is done by the LateUpdate lerp.
		transform.position = prevCameraPosition;

		return position;
	}

	//Response to changing the field of view for the camera on orthogonal level
	public void SetFOV()
	{
		//Checking for menu
		if(Application.loadedLevel > 2)
		{
			//Get the aspect
			float wAspect = 1.0f/camera.aspect;
			
			//Compute the new field of view
			camera.fieldOfView = wAspect * camFOVFactor;
		}
	}
}
