/*
 * Drifts a GUI texture circle across the screen and makes it blink at random intervals, but only
 * while the menu GUI animation reports bShowAnim. Each axis reverses when the circle leaves the
 * screen. Position is read from and written back to pixelInset each frame, so the texture's inset
 * holds the state.
 */
using UnityEngine;

public class MenuCircleAnimation_CSharp : MonoBehaviour
{

    //-------------
    //GUI GameObject Shape Declaration
    //Position and Shape of the Button
    Rect circlePI;
    Vector2 circleSize;//extents
    Vector2 circlePosition;//center
    Vector2 circleSpeed;

    float timer;

    private float blinkOnTime;
    private float blinkOffTime;

    private float blinkOnTimer;
    private float blinkOffTimer;

    private Color blink;


    private void Start()
    {
        // Each axis gets its own speed between 110 and 120.5 pixels per second.
        circleSpeed.x = Random.Range(110.0f, 120.5f);
        circleSpeed.y = Random.Range(110.0f, 120.5f);

        blinkOffTime = Random.Range(4.0f, 7.0f);
        blinkOnTime = Random.Range(0.7f, 1.2f);

        blinkOffTimer = 0.0f;
        blinkOnTimer = 0.0f;

        blink = guiTexture.color;
        blink.a = 0.5f;
    }

    void Update()
    {
        // Updates the circle animation while the menu animation is shown
        if (Menu_GUI_Animation_CSharp.Instance.bShowAnim == true)
        {
            CircleAnim();
           
            // timer is set after CircleAnim, so each move uses the previous frame's deltaTime, and
            // the first shown frame does not move.
            timer = Time.deltaTime;
        }
    }

    #region CircleAnim
    private void CircleAnim()
    {
        /* Certain amount of time for off and on this pattern */
        blinkOffTimer += Time.deltaTime;

        circlePosition = new Vector2(guiTexture.pixelInset.x, guiTexture.pixelInset.y);
        circleSize = new Vector2(guiTexture.pixelInset.width, guiTexture.pixelInset.height);

        // The circle may go fully off screen before turning: this happens only once its corner
        // passes the far edge or lies a full size below zero.
        if (circlePosition.y > Screen.height || circlePosition.y < -circleSize.y)
        {
            circleSpeed.y = -circleSpeed.y;
        }

        if (circlePosition.x > Screen.width || circlePosition.x < -circleSize.x)
        {
            circleSpeed.x = -circleSpeed.x;
        }

        circlePosition.x += circleSpeed.x * timer;
        circlePosition.y += circleSpeed.y * timer;

        circlePI = new Rect(circlePosition.x, circlePosition.y, circleSize.x, circleSize.y);
        guiTexture.pixelInset = circlePI;

        guiTexture.color = blink;

        // After the off time, alpha ping-pongs between 0 and 0.7 for the on time; after a reset,
        // the last alpha is kept until the next blink.
        if (blinkOffTimer > blinkOffTime)
        {
            blinkOnTimer += Time.deltaTime;

            if (blinkOnTimer > blinkOnTime)
            {
                //Reset and set random blink On and Off Time respectively
                blinkOffTime = Random.Range(2.0f, 5.0f);
                blinkOnTime = Random.Range(0.7f, 1.0f);

                blinkOffTimer = 0.0f;
                blinkOnTimer = 0.0f;
            }
            else
            {
                blink.a = Mathf.PingPong(Time.time, 0.7f);
            }
        }
    }
    #endregion
}
