/*
 * Raises the menu bike's platform from 15 units below its local origin up to the origin and spins
 * it slowly about its y axis once it is nearly there. The spin is gated by the public bRotate
 * flag.
 */
using UnityEngine;

public class MenuBike_Animation_CSharp : MonoBehaviour
{

    Vector3 startPosition;
    Vector3 currentPosition;
    Vector3 finalPosition;

    float velocity;

    Vector3 rotation;

    float moveRotation;
    float staticRotation;

    Quaternion platformRotation;

    //Animation Bool
    public bool bRotate;

    void Start()
    {
        //Set Start Positions
        startPosition = new Vector3(0, -15.0f, 0);
        finalPosition = new Vector3(0, 0, 0);

        transform.localPosition = startPosition;
        currentPosition = startPosition;

        moveRotation = 0;
        staticRotation = 6.0f;

        gameObject.tag = "MenuBike";
        bRotate = true;
    }

    void Update()
    {
        //If position for platform has not reached a certain height, raise...
        //otherwise, idle...
        MenuStart();
    }

    private void MenuStart()
    {
        // Spin ramps up only within 0.5 units of the top; clearing bRotate stops it at once, and
        // setting it again ramps up from zero.
        if (transform.localPosition.y > -0.5f && bRotate == true)
        {
            moveRotation = Mathf.Lerp(moveRotation, staticRotation, Time.deltaTime);
        }
        else
        {
            moveRotation = 0;
        }

        // moveRotation is in degrees per second, and deltaTime turns it into this frame's step, so
        // the spin approaches 6 degrees per second.
        rotation.y = moveRotation * Time.deltaTime;
        platformRotation = Quaternion.Euler(rotation);
        transform.localRotation *= platformRotation;

        // Smooth time is 100 frames' worth of deltaTime, about 1.7 s at 60 fps, so the rise eases
        // in toward y = 0.
        currentPosition.y = Mathf.SmoothDamp(currentPosition.y, finalPosition.y, ref velocity, Time.deltaTime * 100.0f);
        transform.localPosition = currentPosition;
    }
}
