using UnityEngine;

/// <summary>
/// Fires up to 6 shots, each at least recoilTime apart; after that it is locked out until overload
/// exceeds waitTime.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class ShootingScript_CSharp : MonoBehaviour
{
    //FIELDS

    //A Rigidbody reference to fire projectiles
    public Rigidbody projectile;

    //Don't overload the cannons
    public float overload;
    
    //Delta time
    public float timeAcc;

    //Number of bullets
    public int bulletCount;

    //The max overload extend time limit
    public float waitTime = 0.48f;

    //The recoil time between bullets
    public float recoilTime = 0.12f;

    //Bullet speed
    private int bulletSpeed = 400;

    //For raycasting bullets at targets
    private RaycastHit lTargetHit;

    //Barrel firing particle FX
    private ParticleEmitter gunShot;

    //Awake function
    void Awake()
    {
    }

    //FixedUpdate Function
    void FixedUpdate()
    {
        //Fire counter
        timeAcc = timeAcc + Time.deltaTime;
        
        //Check for input
        if (Input.GetButton("Fire1") && BikeController_CSharp.Instance.bCanControl) 
        {
            //To control the number of bullets fired
            if(bulletCount < 6)
            {
                //Within the time limit
                if(timeAcc >= recoilTime)
                {
                    //Continue increasing the bullet count
                    bulletCount++;

                    //Instantiating the projectiles
                    Rigidbody boltInstance = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);

                    //Tagging the bullets
                    boltInstance.tag = "bulletProjectile";
                        
                    //Adding over the motion of the bike to the projectiles
                    boltInstance.velocity = BikeController_CSharp.Instance.GetVelocity();

                    //Forcing the bullets to propel them in the +ve x-axis at a given speed
                    boltInstance.AddForce(transform.right * bulletSpeed);

                    //Projectile's destruction
                    Destroy (boltInstance.gameObject, 1.5f);

                    //Reset timer
                    timeAcc = 0.0f;
                }      
            }
            else
            {
                //The recoil time for the cannons
                if(overload < waitTime)
                {
                    // Holding fire during lockout is the only thing that accumulates overload, so
                    // a player who releases the button stays locked at 6 shots.
                    overload += Time.deltaTime;
                }
                
                else // Out of overload time limit
                {
                    // The lock lasts about waitTime, roughly 0.48 s, plus one more fixed step.
                    overload = 0.0f;

                    //Reset bullet count
                    bulletCount = 0;
                }
            }
           
        }
        else if(bulletCount > 0 && bulletCount < 6)
        {
            // Releasing fire below 6 recovers one shot per physics step.
            bulletCount--;
        }
	}
}
