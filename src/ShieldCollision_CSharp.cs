using UnityEngine;

/// <summary>
/// Turns shield trigger hits into bike health loss, slowdown, control inversion and shield
/// animation, writing the result back to the bike singleton once per trigger event.
/// </summary>
public class ShieldCollision_CSharp : MonoBehaviour
{
    //PUBLIC FIELDS
    //GameObject to instantiate for drone explosion
    public Transform droneExplosion;
     
    //GameObject to instantiate for bullet explosion
    public Transform bulletExplosion;

    //GameObject to instantiate for wall explosion
    public Transform wallExplosion;

    //PRIVATE FIELDS
    //Reference to the ShieldReaction_CSharp script
    private ShieldReaction_CSharp shieldScript;

    //The bike's health
    private int bikeHealth;

    //Bike singleton instance ref
    private BikeController_CSharp bikeSingleton;

    //Start function
    void Start()
    {
        // The bike singleton must already exist when this Start runs, or every later call fails.
        bikeSingleton = BikeController_CSharp.Instance;
        // This is a local copy of the bike's health; Update refreshes it every frame so that
        // changes made elsewhere are not overwritten.
        bikeHealth = bikeSingleton.GetHealth();
        // The shield visuals live on a child named "sphere"; renaming that child breaks every
        // AnimateShield call.
        shieldScript = transform.FindChild("sphere").GetComponent<ShieldReaction_CSharp>();
    }

    //Collision between bullet/drone and the shield
    void OnTriggerEnter(Collider hit)
    {
        // The tag checks are independent ifs, not else-ifs, so every branch whose tag matches
        // runs; a collider carries one tag, so one branch applies per hit.
        if(hit.CompareTag("droneBulletProjectile"))
        {
            //DON'T instantiate the drone explosion 
            BulletExplosion(hit);

            //Destroy the bullet
            Destroy(hit.gameObject);
         
            //One more hit point taken from the bike
            bikeHealth = bikeHealth - 1;

            //Animate the shield
            shieldScript.AnimateShield();
        }

        // The velocity factor depends on the physics step: with the default 0.02 s step, 45 * 0.02
        // = 0.9 keeps 90 percent of the speed. Changing fixedDeltaTime changes these results.
        if(hit.CompareTag("Wall"))
        {
            //Get a reference to the WallCollision_CSharp script
            WallCollision_CSharp wallScript = (hit.gameObject.transform).GetComponent<WallCollision_CSharp>();
            
            //Play the wall explosion sound FX
            AudioHolder_CSharp.Instance.WallExplosion(hit.transform.position);

            //Blast the Wall
            wallScript.BlastSequence();

            //Fifteen more hit points taken from the bike
            bikeHealth = bikeHealth - 15;

            //Bike velocity slows down
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (45 * Time.fixedDeltaTime));

            //Animate the shield
            shieldScript.AnimateShield();
        }

        // Costs 10 health and scales velocity by 45 * fixedDeltaTime, the same as grenades and
        // purges.
        if(hit.CompareTag("Drone"))
        {
            //Instantiate the explosion VFX
            DroneExplosion(hit);

            //Destroy the drone
            Destroy(hit.gameObject);
            
            //Ten more hit points taken from the bike
            bikeHealth = bikeHealth - 10;

            //Bike velocity slows down further
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (45 * Time.fixedDeltaTime));

            //Animate the shield
            shieldScript.AnimateShield();
        }
        
        // Health is set to zero here, but the bike controller decides what zero health does.
        if(hit.CompareTag("Dangerous Surface"))
        {
            //SUICIDE
            bikeHealth = 0;            
        }

        if(hit.CompareTag("AcceltronWall"))
        {
            //ALSO SUICIDE But a little different
            bikeHealth = 0;            
        }

        // Grenades and purges reuse the drone explosion prefab through GrenadeExplosion.
        if(hit.CompareTag("TwisterGrenade")) //Twister's grenade
        {
            //Instantiate the explosion VFX
            GrenadeExplosion(hit);

            //Destroy the grenade
            Destroy(hit.gameObject);
            
            //Ten more hit points taken from the bike
            bikeHealth = bikeHealth - 10;

            //Bike velocity slows down further
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (45 * Time.fixedDeltaTime));

            //Animate the shield
            shieldScript.AnimateShield();
        }
        
        if(hit.CompareTag("TwisterPurge")) //Twister's purge
        {
            //Instantiate the explosion VFX
            GrenadeExplosion(hit);

            //Destroy the purge
            Destroy(hit.gameObject);
            
            //Ten more hit points taken from the bike
            bikeHealth = bikeHealth - 10;

            //Bike velocity slows down further
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (45 * Time.fixedDeltaTime));

            //Animate the shield
            shieldScript.AnimateShield();
        }
        
        // This branch changes speed and inverts controls but costs no health; 10 * 0.02 keeps 20
        // percent of the velocity at the default step.
        if(hit.CompareTag("PurgeShock"))
        {
            //Bike velocity slows down further
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (10 * Time.fixedDeltaTime));

            //Calls Purged routine in BikeController_CSharp in order to 
            //invert control for a short time
            bikeSingleton.Purged();

            //Animate the shield
            shieldScript.AnimatePurge();
        }
        
        //Hitting a non Twister barrel
        if(hit.CompareTag("Barrel"))
        {
            //Instantiate the explosion VFX
            GrenadeExplosion(hit);
            
            //Play barrel explosion sound FX
            AudioHolder_CSharp.Instance.BarrelExplosion(hit.transform.position);

            //Destroy the barrel
            Destroy(hit.gameObject);
            
            //Five more hit points taken from the bike
            bikeHealth = bikeHealth - 5;

            //Bike velocity slows down further
            bikeSingleton.SetVelocity(bikeSingleton.GetVelocity() * (45 * Time.fixedDeltaTime));

            //Animate the shield
            shieldScript.AnimateShield();
        }
         
        // Reverses the vertical velocity at 35 percent to bounce the bike off the sewer top; the x
        // and z components are kept.
        if(hit.CompareTag("SewerTopCollider"))
        {
            //Knock back
            bikeSingleton.SetVelocity(new Vector3(bikeSingleton.GetVelocity().x, -bikeSingleton.GetVelocity().y * 0.35f, bikeSingleton.GetVelocity().z));                        

            //Calls Purged routine in BikeController_CSharp in order to 
            //invert control for a short time
            bikeSingleton.Purged();

            //Animate the shield
            shieldScript.AnimatePurge();
        }

        // The ramp is removed 4 s later, giving the bike time to finish using it.
        if(hit.CompareTag("BikeRamp"))
        {
            // This runs only when the trigger event reaches here, which here is always, so the
            // bike's health is written back even when nothing matched.
            Destroy(hit.gameObject, 4.0f);
        }

        //Set the bike's health
        bikeSingleton.SetHealth(bikeHealth);
    }

    //Update function
    void Update()
    {
        //Check the shield's health
        bikeHealth = bikeSingleton.GetHealth();
    }

    //Instantiates an explosion for the drones specifically
    void DroneExplosion(Collider hit)
    {
        //Play a barrel explosion sound FX
        AudioHolder_CSharp.Instance.BarrelExplosion(transform.position);
        
        //Store the explosion GameObject VFX
        Transform explosion = (Transform)Instantiate(droneExplosion, hit.transform.position, Quaternion.identity);

        //Destroy this particular explosion VFX
        Destroy(explosion.gameObject, 1.5f);
    }

    //Instantiates an explosion for the bullets
    void BulletExplosion(Collider hit)
    {
        //Store the explosion GameObject VFX
        Transform explosion = (Transform)Instantiate(bulletExplosion, hit.transform.position, Quaternion.identity);

        //Destroy this particular explosion VFX
        Destroy(explosion.gameObject, 0.2f);
    }

    //Instantiates an explosion for the barrel grenades
    void GrenadeExplosion(Collider hit)
    {
        //Store the explosion GameObject VFX
        Transform explosion = (Transform)Instantiate(droneExplosion, hit.transform.position, Quaternion.identity);

        //Destroy this particular explosion VFX
        Destroy(explosion.gameObject, 1.5f);
    }
}
