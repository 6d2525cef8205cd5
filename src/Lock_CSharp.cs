using UnityEngine;

/// <summary>
/// Targets a Unity scene object: locks up to maxLockCount drones or ramps from screen taps, then
/// animates one shot line per target and awards combo points once shooting goes idle.
/// </summary>
public class Lock_CSharp : MonoBehaviour
{

    //Declaration
    private Transform[] lockedObjects;

    public GUITexture mouseCursor;

    private Rect mouseGuiOffset;

    private Vector3 guiPosition;
    private Vector3 prevGuiPosition;

    private float idleTimer;

    const int maxLockCount = 3;

    const int dronePoints = 100;

    Vector3[] lockedPositions;

    const float idleTime = 0.95f;

    private Rect lockTexturePixelInset;

    private bool bLocking;

    private static Lock_CSharp instance;

    private bool bIsTouch;

    //Camera
    private Camera playerCamera;

    //Barrel and Bullet Shot (Gun)
    private Transform barrel;
    private LineRenderer bulletLineRenderer;

    //Initial Rotation for the Barrel
    private Quaternion initialRotation;

    //Ticks the number of Objects that are LOCKED
    private int lockedObjectsCount;

    private static int nDronesShot;

    private Color mouseCursorColor;

    //For Mouse Alpha always show
    private float cursorAlpha;

    //Fire mode flag
    private bool bFire;

    //Sound for the Shot
    public AudioClip bulletSound;

    //Bullet Shot
    private LineRenderer bulletShot;

    private GUI_Points_CSharp pointScript;

    //Timers to track idle of barrel to calculate points
    private bool startTimer;
    private float timeCount;

    private float idleShootTimer;
    private bool bShootCommence;

    private bool bHasRunOnce;

    private DroneMovement_CSharp lockedDrone;

    private RampTrigger_CSharp rampScript;

    private float targetPercent;

    private Vector3 droneFinalPosition;

    private int lockShootNumber;

    private Vector3 targetVector;

    private float targetDistance;

    //Whether a shot is in progress
    public bool bShoot;

    /// <summary>
    /// Private constructor, so instances come only from the scene; Instance finds the one placed
    /// there.
    /// </summary>
    private Lock_CSharp()
    {
    }

    #region Proprietary Declaration

    //Instantiates instance of class
    public static Lock_CSharp Instance
    {
        get
        {
            // Searches the scene only on first access, or again after the cached object is
            // destroyed and compares equal to null.
            if (instance == null)
            {
                instance =
                    (Lock_CSharp)FindObjectOfType(typeof(Lock_CSharp));
            }
            return instance;
        }
    }
    #endregion

    //-----------------------------------------------------
    // Initial Function Set-Up
    //-----------------------------------------------------

    void Start()
    {
        //A temp array for lockOffset
        lockedObjects = new Transform[maxLockCount];
        lockedPositions = new Vector3[maxLockCount];

        //Set touch to false
        bIsTouch = false;
       
        //Get Camera Object for Ray Casting
        playerCamera = GameObject.Find("Main Camera").transform.GetComponent<Camera>();

        bFire = false;

        //Initial Rotation fo barrel
        initialRotation = Quaternion.AngleAxis(-90.0f, Vector3.right);

        //Drone shot counter
        nDronesShot = 0;

        //Locked Objects Counter
        lockedObjectsCount = 0;

        // Keeps a copy of the cursor's original pixel inset, since pixelInset is a struct and
        // later edits would lose it.
        mouseGuiOffset = new Rect(mouseCursor.guiTexture.pixelInset.x, mouseCursor.guiTexture.pixelInset.y,
                                   mouseCursor.guiTexture.pixelInset.width, mouseCursor.guiTexture.pixelInset.height);

        //Hides the mouse cursor
        Screen.showCursor = false;

        //Mouse Cursor Lock Animation Off
        bLocking = false;
        // Cursor never drops fully transparent.
        cursorAlpha = 0.1f;

        //Declare Barrel
        barrel = transform.FindChild("Barrel").transform;

        //Declare Bullet Shot
        bulletShot = transform.FindChild("Bullet Shot").transform.GetComponent<LineRenderer>();
        // The shot line stays hidden until InitiateShoot runs, which also uses enabled as its
        // "sound already played" flag.
        bulletShot.enabled = false;

        //Target Percent Default
        targetPercent = 0.0001f;

        lockShootNumber = 0;

        idleShootTimer = 0;

        bShootCommence = false;

        mouseCursorColor = mouseCursor.guiTexture.color;

        idleTimer = 0.0f;

        bHasRunOnce = false;
        
    }

    //-----------------------------------------------------
    // Every Frame Update
    //-----------------------------------------------------

    void Update()
    {
        //Barrel Bullet Shot set to match
        bulletShot.SetPosition(0, barrel.position);
        
        //Ask if player has fired ... initiate shooting
        //Add points for idle time before shooting, reset when no object is locked
        if (bShoot == true)
        {
            // While a shot is in flight, the idle timer branch below is skipped, so points are
            // never paid mid-shot.
            InitiateShoot();
        }
        else 
        {
            // Points are paid once idleShootTimer passes idleTime, 0.95 s after the first shot.
            // For example, three chained shots give lockShootNumber 6, so 6 * 100 = 600 points.
            if (idleShootTimer > idleTime)
            {
                GUI_Points_CSharp.Instance.CalculatePoints(lockShootNumber * dronePoints);
                // Two or more shots show their combo count. A single shot counts as a combo only
                // while the rear wheel is off the ground.
                if (lockShootNumber > 1)
                {
                    GUITex_CSharp.Instance.ShowCombo(lockShootNumber);
                }
                else if (BikeController_CSharp.Instance.rearWheel.isGrounded == false && lockShootNumber >= 1)
                {
                    GUITex_CSharp.Instance.ShowCombo(1);
                }
                // Resetting all three ends the chain, so the next Shoot starts again from
                // lockShootNumber 1.
                idleShootTimer = 0.0f;
                bShootCommence = false;
                lockShootNumber = 0;
            }
        }

        // Fire mode is dropped as soon as nothing is locked, including right after InitiateShoot
        // clears the count.
        if (lockedObjectsCount == 0 && bFire == true)
        {
            bFire = false;
        }

        if (bShootCommence == true)
        {
            idleShootTimer += Time.deltaTime;
        }
        else
        {
            // The barrel drifts back to its rest pose only between shot chains, not while the
            // combo timer runs.
            GunIdlePosition();
        }

        //Update Locking Mechanism
        if (bIsTouch == true)
        {
            // A tap is consumed by the first drone, ramp or other hit that locks or rejects. A
            // miss on empty space keeps bIsTouch set, so the ray is retried next frame.
            LockDrones();
        }

    }

    private void FixedUpdate()
    {

    }

    private void GunIdlePosition()
    {
        // Slerp with Time.deltaTime eases toward the rest pose, covering a fixed fraction per
        // frame rather than finishing at a set time.
        Quaternion temp = Quaternion.Euler(0, 90, -10);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, temp, Time.deltaTime);
    }

    #region LockDrone
    /// <summary>
    /// Casting a ray from the screen to hit an object tagged 'Drone' or 'rampTrigger'
    /// If hit, lock the object
    /// </summary>
    private void LockDrones()
    {
        //If locked position is lesser then maxCount, we get ray cast lock
        if (lockedObjectsCount < maxLockCount)
        {
            //Get Positional value of the Lock
            Ray ray = playerCamera.ScreenPointToRay(rayCastPosition);
            RaycastHit hit;

            //Is the ray hitting something?
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                //Is it a Drone?
                //Are we currently locked on it?
                if (hit.collider.gameObject.CompareTag("Drone") == true)
                { 
                    bLocking = true;

                    //Check for IsDroneLocked() method
                    lockedDrone = hit.collider.gameObject.GetComponent<DroneMovement_CSharp>();

                    // Already locked drones are ignored, so the same drone can't fill two slots.
                    if (lockedDrone.IsDroneLocked() == false)
                    {
                        
                        bLocking = false;
                        bIsTouch = false;

                        // The index is read before the increment, so slots 0..2 fill in order and
                        // the guard above keeps the index below maxLockCount.
                        lockedPositions[lockedObjectsCount] = hit.collider.gameObject.transform.position;

                        lockedObjectsCount++;

                        // In the tutorial, a drone only enters its locked state after the tutorial
                        // allows shooting. After that, bHasRunOnce keeps later locks working. Until
                        // then the slot is given back.
                        if (LevelManager_CSharp.Instance.IsTutorialPhase() == true)
                        {
                            if (Tutorials_CSharp.Instance.bShootDrone == true || bHasRunOnce == true)
                            {
                                // The drone receives its 1-based lock order.
                                lockedDrone.LockDrone(true, lockedObjectsCount);
                                bHasRunOnce = true;
                            }
                            else
                            {
                                lockedObjectsCount--;
                            }
                        }
                        else
                        {
                            lockedDrone.LockDrone(true, lockedObjectsCount);
                        }
                    } // end of lockDrone.LockDrone(false)
                }
                //is it a ramp?
                else if (hit.collider.gameObject.CompareTag("rampTrigger") == true)
                {
                    bLocking = true;

                    //Check for IsRampLocked() method
                    rampScript = hit.collider.gameObject.GetComponent<RampTrigger_CSharp>();

                    if (rampScript.IsRampLocked() == false)
                    {
                        bLocking = false;
                        bIsTouch = false;

                        lockedPositions[lockedObjectsCount] = hit.collider.gameObject.transform.position;

                        lockedObjectsCount++;

                        rampScript.LockRamp(true, lockedObjectsCount);
                    }
                }

                else
                {
                    bLocking = false;
                    bIsTouch = false;
                }
                // end of Drone Cast 
                
            }// end of hit != Physics.Raycast()

        } // end of locked objects counter
    }
    #endregion

    /// <summary>
    /// Called per target. Each call retargets the shot and moves the combo tier through 0→1→3→6. A
    /// fourth or later shot leaves the tier at 6.
    /// </summary>
    public void Shoot(Vector3 finalPosition)
    {
        bShoot = true;

        droneFinalPosition = finalPosition;

        if (bShootCommence == false)
        {
            bShootCommence = true;
        }
        

        if (lockShootNumber == 0)
        {
            lockShootNumber = 1;
        }
        else if (lockShootNumber == 1)
        {
            lockShootNumber = 3;
        }
        else if (lockShootNumber == 3)
        {
            lockShootNumber = 6;
        }
        
    }

    //------------------------------------------------------
    // Base Functions
    //------------------------------------------------------

    /* RayCast Function */
    //Cast Ray from the Screen into the Drone's Position
    //Check if Drone is in the camera's line of sight to initiate Locking

    Vector3 rayCastPosition;
    /// <summary>
    /// Stores the tap for LockDrones. Passing false cancels a pending lock attempt.
    /// </summary>
    public void CastLockRay(Vector3 tempPosition, bool bTempTouch) 
    {
        bIsTouch = bTempTouch;
        rayCastPosition = tempPosition;
    }

    #region Bullet Shot

    //Accessor to fire check
    public bool Fire()
    {
        return bFire;
    }

    //Modifie Fire
    public void FireMode(bool bTempFire)
    {
        bFire = bTempFire;
    }

    void InitiateShoot()
    {
        //if bullet shot visual was not shown, turn on bShoot sound
        if (bulletShot.enabled == false)
        {
            //Set the sound to the FX volume setting
            if (AudioHolder_CSharp.Instance.GetFXVolume() == 0)
            {
                // The shot sound follows the FX setting: 0 means muted, and any positive value
                // means a fixed low volume.
                audio.volume = 0;
            }

            //Set the sound to the FX volume setting
            if (AudioHolder_CSharp.Instance.GetFXVolume() > 0)
            {
                audio.volume = 0.103f;
            }
            audio.PlayOneShot(bulletSound);
        }

        // Locks are released as soon as a shot starts. Update then clears bFire because the count
        // is 0.
        lockedObjectsCount = 0;
        
        //Rotate Bike to the Double Bullet Position
        Quaternion lookTarget = Quaternion.LookRotation(droneFinalPosition - transform.position);
        Vector3 temp = lookTarget.eulerAngles;
        // Swaps and negates the axes of the look rotation to match the bike model's -90° X barrel
        // orientation.
        temp = new Vector3(temp.z, temp.y, -temp.x);
        lookTarget.eulerAngles = temp;

        // The factor 50 makes the turn near-instant, so the barrel faces each new target in a
        // frame or two.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, lookTarget, Time.deltaTime * 50.0f);

        //Animate Aiming
        targetVector = droneFinalPosition - barrel.position;
        // targetPercent grows each frame, so the line travels from the barrel toward the target.
        // Its tail trails half the step behind its head.
        Vector3 targetDir = targetVector * targetPercent;

        //Animate Bullet
        Vector3 pos = barrel.position + targetDir;
        Vector3 bulletPos = barrel.position + targetDir;
        bulletPos -= targetDir * 0.5f;

        bulletShot.SetPosition(0, bulletPos);
        bulletShot.SetPosition(1, pos);
        bulletShot.transform.position = bulletPos;

        bulletShot.enabled = true;

        //Lerp the fire lag time
        targetPercent = Mathf.Lerp(targetPercent, 1.5f, Time.deltaTime * 8.0f);

        //Stops the Drones
        if (targetPercent > 1.0f && bShoot == true)
        {
            bShoot = false;

            bFire = false;

            //Initation to revert the animations
            bulletShot.enabled = false;
            // Restarts from 0.1 rather than the initial 0.0001, so later shots begin farther out
            // and finish faster.
            targetPercent = 0.1f;

        }
        
    }
    #endregion
}
