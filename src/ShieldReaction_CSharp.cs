using UnityEngine;

/// <summary>
/// Plays a scrolling UV effect on the shield for shieldTime seconds after a hit, then resets the
/// tiling to zero.
/// </summary>
public class ShieldReaction_CSharp : MonoBehaviour
{
    //PUBLIC FIELDS

    //The texture to use when bullets and enemies hit the shield
    public Texture normalDamage;

    //The texture to use when the shield is hit by Twister's purge 
    public Texture purgeDamage;

    //PRIVATE FIELDS

    //Shield animating or not
    private bool bShield;
   
    //Rotation for the shield
    private Quaternion rotation;
    
    //Stored tiling value for the shield's UV
    private float tileY;

    //Timer to count down for the animated texture
    private float timer;

    //Timer for the shield's texture to be seen 
    private float shieldTime;

    //2 Dimensional using Vector2 to store the shield's UV variables
    private Vector2 tileXY, offsetXY;

    //Velocity used for the damping function of the shield
    private float vel;

    //Start function
    void Start()
    {
        // X tiling stays at 1; only Y is animated, and a Y of 0 hides the hit texture.
        tileXY = Vector2.zero;
        tileXY.x = 1;

        tileY = 0;
        timer = 0;
        shieldTime = 0.8f;
        
        // Only SmoothDamp in ShieldShow uses this velocity, and Show is the method Update actually
        // calls.
        vel = 0;
        
        //Tiling the UV of the shield
        renderer.material.mainTextureScale = tileXY;
        
        //Copying the transform of the shield at the start
        rotation = transform.localRotation;
        
        //Turn off the shield animation
        bShield = false;
    }

    //Update function
    void Update()
    {
        //Check to see if the shield has been hit
        //by an enemy, bullet or the Twister's purge
        if(bShield)
        {
            //If the shield is hit begin a showing function
            Show ();
        }
    }

    //Standard shield rotation function
    void ShieldRotate()
    {
        //Rotate the shield in sync with the bike's movements
        transform.localRotation = rotation;
    }

    //Function to regulate how the UV of the shield is updated when hit
    void ShieldShow()
    {
        //SmoothDamp function to smooth the UV update
        tileXY.y = Mathf.SmoothDamp(tileXY.y, tileY, ref vel, 0.8f);

        //Update the UV 
        renderer.material.mainTextureScale = tileXY;

        //Start the shield's timer
        Timer();
    }

    //Update the shield's UV when hit
    void Show()
    {
        //Update the shield's UV using delta time
        tileXY.y = tileXY.y + Time.deltaTime * 2.0f;

        //Update the UV
        renderer.material.mainTextureScale = tileXY;

        //Check for when the function is complete
        if(tileXY.y > tileY)
        {
            //Reset
            tileXY.y = 0;
        }

        //Start the timer
        Timer();
    }

    //Function to activate the timer to show the UV when hit
    void Timer()
    {
        //Only when the shield has begun showing
        if(tileY > 0)
        {
            //Add to the timer
            timer = timer + Time.deltaTime;
            
            //Check the timer
            if(timer > shieldTime)
            {
                //Restore values
                tileXY.y = 0;
                
                //Update the UV for the last time
                renderer.material.mainTextureScale = tileXY;

                //Reset the timer
                timer = 0;

                //Stop the shield's reaction
                bShield = false;
            }
        }
    }

    //Gets the tiling value of the UV
    public float GetTile()
    {
        // tileY is the target Y tiling; Show wraps back to 0 once it passes this value.
        return tileY;
    }

    //Sets the tiling value of the UV
    public void SetTile(float tempT)
    {
        // A value of 0 or below stops Timer from ever ending the effect.
        tileY = tempT;
    }

    //A normal shield reaction based on when it has been hit
    public void AnimateShield()
    {
        //Turn on the shield reaction
        bShield = true;

        //Update the texture using the texture value from the bullets and drones
        renderer.material.mainTexture = normalDamage;

        //The shield UV's Y-axis is animated and repeated twice
        tileY = 2.0f;

        //Time for the shield to display
        shieldTime = 0.8f;
    }

    //As soon as the purge shock is hit
    //from Twister's purge grenade initiate this function
    public void AnimatePurge()
    {
        //Turn on the reaction
        bShield = true;

        //Update the texture using the texture value from Twister's purge grenade
        renderer.material.mainTexture = purgeDamage;

        //The shield UV's Y-axis is animated and repeated twice
        tileY = 2.0f;

        //Time for the shield to display
        shieldTime = 4;
    }
}
