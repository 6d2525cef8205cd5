/*
 * Moves the menu camera between the start, menu and upgrade views by easing the camera and a
 * shared look-at target toward fixed points. It also zooms the field of view in while the touch
 * controller reports rotation. Other scripts request a move by setting bGoStart, bGoMenu or
 * bGoUpgrade. Each Go method clears its own request and sets the matching bAt flag on arrival.
 * Every frame it also switches the background music child from the level manager's music setting.
 */
using UnityEngine;

public class MenuCamera_CSharp : MonoBehaviour
{

    private static MenuCamera_CSharp instance;

    Vector3 camPosition;

    //Positions for camera
    private Vector3 startPosition;
    private Vector3 menuViewPosition;
    private Vector3 upgradeViewPosition;

    //Orientations for camera
    private Vector3 startOrientation;
    private Vector3 menuViewOrientation;

    private Transform camLookAtPoint;
    private Vector3 lookAtUpgradePosition;
    private Vector3 lookAtMenuPosition;
    private Vector3 lookAtStartPosition;

    private float camMoveVelocity;

    private float maxFocusAngle;
    private float minFocusAngle;
    private float velocity;

    public bool bGoStart;
    public bool bGoMenu;
    public bool bGoUpgrade;

    public bool bAtInitial;
    public bool bAtStart;
    public bool bAtMenu;
    public bool bAtUpgrade;


    //Other Menu Scripts
    MenuScreen_Control_CSharp menuScreenScript;

    private MenuCamera_CSharp()
    {
    }

    /// <summary>
    /// Looks up the scene's instance on first use and caches it, so other menu scripts can reach
    /// the camera without a reference.
    /// </summary>
    public static MenuCamera_CSharp Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (MenuCamera_CSharp)FindObjectOfType(typeof(MenuCamera_CSharp));
            }
            return instance;
        }
    }



    // Use this for initialization
    void Start()
    {
        //Declare Positions
        startPosition = new Vector3(+50, 127.0f, -35);
        menuViewPosition = new Vector3(30, 135.5f, 19.0f);
        upgradeViewPosition = new Vector3(50, 129.0f, -2.7f);

        startOrientation = new Vector3(0.0f, 320, 0);
        menuViewOrientation = -Vector3.forward;


        // The look-at target is a separate scene object; Update aims the camera at it every frame,
        // so moving it pans the view.
        camLookAtPoint = GameObject.Find("CameraLookAt").transform;
        lookAtStartPosition = new Vector3(30, 125.0f, 0);
        camLookAtPoint.position = lookAtStartPosition;
        lookAtMenuPosition = new Vector3(30, 135.5f, 36);

        lookAtUpgradePosition = new Vector3(0, 137, -2.7f);

        transform.position = startPosition;

        camMoveVelocity = 12.0f;
        bGoStart = false;
        bGoMenu = false;
        bGoUpgrade = false;
        bAtInitial = true;

        bAtStart = true;
        bAtMenu = false;
        bAtUpgrade = false;

        minFocusAngle = 30;
        maxFocusAngle = 60;
        velocity = 0.0f;

        camera.fieldOfView = maxFocusAngle;

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(camLookAtPoint.position);

        // Because of the else-if chain, a menu request overrides a pending start or upgrade
        // request in the same frame, and the chosen branch clears the rival requests.
        if (bGoMenu == true)
        {
            bGoStart = false;
            bGoUpgrade = false;

            bAtInitial = false;
            bAtStart = false;
            bAtUpgrade = false;

            GoMenu();
        }
        else if (bGoStart == true)
        {
            bGoMenu = false;
            bGoUpgrade = false;

            bAtInitial = true;

            bAtMenu = false;
            bAtUpgrade = false;

            GoStart();
        }
        else if (bGoUpgrade == true)
        {
            bGoStart = false;
            bGoMenu = false;

            bAtInitial = false;
            bAtStart = false;
            bAtMenu = false;

            GoUpgrade();

        }

        /* For Focusing */
        Focus();

        /* For Toggling BackgroundMusic */
        ToggleBGMusic(LevelManager_CSharp.Instance.GetMusic());

    }

    #region Cam_Movement

    private void GoStart()
    {
        SplineMovement(lookAtStartPosition, startPosition);

        // Lerping never lands exactly, so arrival is taken as within 0.5 units on z; coming from
        // the menu view, z falls from 19 toward -35.
        if (transform.position.z < startPosition.z + 0.5f)
        {
            bGoStart = false;
            bAtInitial = true;
            bAtStart = true;
        }
    }

    private void GoMenu()
    {
        SplineMovement(lookAtMenuPosition, menuViewPosition);

        if (transform.position.z > menuViewPosition.z - 0.5f)
        {
            bGoMenu = false;
            // The touch controller's flag is cleared as well because the start button sets this
            // camera's bGoMenu again on every frame that flag stays true.
            Menu_TouchMaster_CSharp.Instance.bGoMenu = false;
            bAtMenu = true;
        }
    }

    private void GoUpgrade()
    {
        SplineMovement(lookAtUpgradePosition, upgradeViewPosition);

        // The upgrade view shares the start view's x, so arrival is checked on z.
        if (transform.position.z > upgradeViewPosition.z - 0.5f)
        {
            bGoUpgrade = false;
            bAtUpgrade = true;
        }
    }

    #endregion

    /// <summary>
    /// tempLook represents the lookAt, tempCam represents the camera position
    /// </summary>
    /// <param name="tempLook"></param>
    /// <param name="tempCam"></param>
    private void SplineMovement(Vector3 tempLook, Vector3 tempCam)
    {
        // Both lerps use deltaTime as the fraction, so each frame covers that share of the
        // remaining gap, about 1/60 at 60 fps, and only approaches the target.
        camLookAtPoint.position = Vector3.Lerp(camLookAtPoint.position, tempLook, Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, tempCam, Time.deltaTime);
    }

    /// <summary>
    /// Toggles the Background Music to whichever is chosen in the level manager
    /// 0 is off
    /// 1 is on
    /// </summary>
    /// <param name="temp"></param>
    private void ToggleBGMusic(int temp)
    {
        // Any value other than 0 or 1 leaves the music as it is.
        if (temp == 0)
        {
            transform.FindChild("BackGroundMusic").transform.audio.enabled = false;
        }
        else if (temp == 1)
        {
            transform.FindChild("BackGroundMusic").transform.audio.enabled = true;
        }
    }

    private void Focus()
    {
        // Both branches share the velocity field with SmoothDamp; the view eases to 30 degrees in
        // about 0.5 s and back out to 60 only when narrower than that.
        if (Menu_TouchMaster_CSharp.Instance.bCouldRotate == true)
        {
            camera.fieldOfView = Mathf.SmoothDamp(camera.fieldOfView, minFocusAngle, ref velocity, 0.5f);
        }
        else if (camera.fieldOfView < maxFocusAngle)
        {
            camera.fieldOfView = Mathf.SmoothDamp(camera.fieldOfView, maxFocusAngle, ref velocity, 0.5f);
        }
    }
}
