/*
 * Drives one menu button chosen by its inspector flags: it tags the object, reacts when the touch
 * controller reports a press for its role, and animates the parent's scale. A start press sends
 * the camera to the menu view and hides the start button, which reappears once the camera is back
 * at the initial view. An upgrade press sends the camera to the upgrade view, and a quit press
 * quits after one second.
 */
using UnityEngine;
using System.Collections;

public class MenuControl_CSharp : MonoBehaviour
{
    public bool bIsQuit;
    public bool bIsStartGame;
    public bool bIsBack;
    public bool bIsUpgrade;
    public bool bIsBuy;

    private Vector3 targetScale;
    private Vector3 normalScale;

    /* Blink effect for return button */
    private float idleTime;
    private float timer;

    /* Speed to indicate when blink should begin and what the speed of scalar should be */
    private float speed;

    void Start()
    {
        Screen.showCursor = false;

        // Only the first true flag in this order decides the tag, so a button with several flags
        // set is tagged as the earlier role.
        if (bIsStartGame == true)
        {
            gameObject.tag = "Start";
        }
        else if (bIsUpgrade == true)
        {
            gameObject.tag = "Upgrade";
        }
        else if (bIsQuit == true)
        {
            gameObject.tag = "Quit";
        }
        else if (bIsBuy == true)
        {
            gameObject.tag = "Buy Warbike";
        }

        targetScale = new Vector3(1.14f, 1.14f, 1.14f);
        normalScale = new Vector3(1, 1, 1);
    }

    void Update()
    {

        // Used as a lerp fraction, so the parent scale closes about 1/30 of its gap to 1 per frame
        // at 60 fps.
        speed = Time.deltaTime * 2;

        /*Clickable if not locked */
        if (MenuCamera_CSharp.Instance.bAtInitial == true)
        {
            if (bIsStartGame == true)
            {
                EnableStartButton();
            }
        }

        //Enlarge when item is selected
        if (Menu_TouchMaster_CSharp.Instance.bStopHighlight == true)
        {
            transform.FindChild("Touch Highlight").transform.renderer.enabled = false;
            if (Menu_TouchMaster_CSharp.Instance.bBlink == true)
            {
                Blink();
            }
            else
            {
                transform.parent.transform.localScale = Vector3.Lerp(transform.parent.transform.localScale, normalScale, speed);
            }
            
        }

        // Check if there was a touch recieved in Menu_TouchMaster
        // Enlarge the proper buttons.
        CheckForTouchPoint();
    }

    #region Proprietary Functions
    private void CheckForTouchPoint()
    {
        /* Checking for the START button and collider */
        if (Menu_TouchMaster_CSharp.Instance.bGoMenu == true && bIsStartGame == true)
        {
            MenuCamera_CSharp.Instance.bGoMenu = true;

            DisableStartButton();
        }

        /* Checking for the UPGRADE button and collider */
        else if (Menu_TouchMaster_CSharp.Instance.bGoUpgrade == true && bIsUpgrade == true)
        {
            MenuCamera_CSharp.Instance.bGoUpgrade = true;
        }

        /* Checking for the QUIT button and collider */
        else if (Menu_TouchMaster_CSharp.Instance.bGoQuit == true && bIsQuit == true)
        {
            StartCoroutine(WaitAndExecute());
        }
    }

    private void EnableStartButton()
    {
        if (renderer.enabled == false)
        {
            renderer.enabled = true;
            collider.enabled = true;
            // The lamppost light is hidden while the start button shows and shown while it is
            // hidden; the renderer check makes each swap happen only once.
            GameObject.Find("LAMPPOST_LIGHT").transform.renderer.enabled = false;
        }
    }

    private void DisableStartButton()
    {
        if (renderer.enabled == true)
        {
            renderer.enabled = false;
            collider.enabled = false;
            GameObject.Find("LAMPPOST_LIGHT").transform.renderer.enabled = true;
        }
    }

    #endregion

    IEnumerator WaitAndExecute()
    {
        if (bIsQuit == true)
        {
            yield return new WaitForSeconds(1);
            Application.Quit();
        }
    }

    private void Blink()
    {
        // Scale ping-pongs between 1 and 1.08: at Time.time 1 the offset is 0.035, giving 1.035,
        // and each half cycle takes about 2.3 s.
        float tSpeed = 1 + Mathf.PingPong(Time.time * 0.035f, 0.08f);
        Vector3 flatSpeed = new Vector3(tSpeed, tSpeed, tSpeed);
        transform.parent.localScale = flatSpeed;
    }
}
