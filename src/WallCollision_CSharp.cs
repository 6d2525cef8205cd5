using UnityEngine;
using System;

/// <summary>
/// Tilts the wall into place when initiated, and on a blast breaks it into physics pieces and
/// destroys it.
/// </summary>
public class WallCollision_CSharp : MonoBehaviour
{
    //PRIVATE FIELDS

    //Wall hit points for awarding player point bonus
    private const int wallHitPoints = 50;

    //Transform array for animating the wall blast
    private Transform[] childMeshes;

    //Rigidbody Array field for the wall blast animation
    private Rigidbody[] childRigids;

    //Initiate the wall
    private bool bInitiate;

    //Destroy the wall
    public bool bdestroy;

    //Quaternion variable to store the angle
    private Quaternion rotateAngle;

    //Only a single hit will be initiated
    private bool bHit;

    // Use this for initialization
    void Awake()
    {
        //Specifying the angle
        rotateAngle.eulerAngles = new Vector3(270, 180, 0);
        
        //Initialize the wall and the rest of the built in functions
        bInitiate = false;

        //No wall hits
        bHit = false;

        //Destroy the wall
        bdestroy = false;

        //Setting a tag for the wall
        gameObject.tag = "Wall";
    }

    //Update function
    void Update()
    {
        //Call this function
        if (bInitiate)
        {
            // Slerp with a factor of deltaTime * 2 eases the wall toward the target rotation
            // without a fixed end time.
            RotateObstacle();
        }
    }

    //Initiate function
    public void Initiate()
    {
        //Turn on bInitiate
        bInitiate = true;
    }

    //Implementing the angle for the wall
    void RotateObstacle()
    {
        //Rotate the wall using slerp and delta time
        transform.localRotation = Quaternion.Slerp(transform.localRotation, rotateAngle, (Time.deltaTime * 2));
    }

    //Collision Wall - Rocket bullet
    void OnCollisionEnter(Collision collision)
    {
        //Calling the first function to change the wall's transform to simulate a wall blast 
        if (collision.gameObject.tag == "rocketProjectile")
        {
            //Initiating wall blast function
            BlastSequence();
            
            //Awarding player points
            if (bHit == false)
            {
                // BlastSequence destroys this object, but the points are awarded earlier in the
                // same call; bHit guards against repeat awards.
                GUI_Points_CSharp.Instance.CalculatePoints(wallHitPoints);
            }

            //Initiation is one time
            bHit = true;
        }
    }

    //Exploding wall blast FX
    public void BlastSequence()
    {
        //Destroy wall's collider component when its run over by the bike
        Destroy(gameObject.collider);

        //Get the transform for the wall
        childMeshes = transform.GetComponentsInChildren<Transform>();

        //Get the rididbody for the wall
        childRigids = transform.GetComponentsInChildren<Rigidbody>();

        //Remove the parent on the wall GameObject so its children survive its destruction
        foreach (Transform defaultWall in childMeshes)
        {
            // Unparenting every transform, including this one, keeps the child pieces alive after
            // Destroy(gameObject).
            defaultWall.parent = null;
        }

        //Apply physics to the exploding wall segments
        foreach (Rigidbody explosiveWall in childRigids)
        {
            //Use gravity
            explosiveWall.useGravity = true;

            //Let physics move the segment
            explosiveWall.isKinematic = false;

            //Force exertion
            explosiveWall.AddExplosionForce(19f, explosiveWall.position - new Vector3(3, 0, 3), 50, 0, ForceMode.Impulse);
        }

        //Play the wall explosion sound FX
        AudioHolder_CSharp.Instance.WallExplosion(transform.position);

        //Destroy the wall
        bdestroy = true;

        //Destroy the wall's game object
        Destroy(gameObject);
    }
}
