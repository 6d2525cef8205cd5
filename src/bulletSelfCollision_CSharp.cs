using UnityEngine;

/// <summary>
/// Any collision replaces the bullet with an explosion that is removed after delayTime.
/// </summary>
public class bulletSelfCollision_CSharp : MonoBehaviour
{
    //PUBLIC FIELDS

    //GameObject to instantiate for bullet explosion
    public Transform bulletExplosion;

    //Delay time
    public float delayTime = 0.2f;

    //OnCollisionEnter function for the collider
    void OnCollisionEnter(Collision collision)
    {
        //Instantiating the bullet explosion VFX
        Transform explosion_VFX = (Transform)Instantiate(bulletExplosion, transform.position, Quaternion.identity);

        //Destroying the bullet game object
        Destroy(gameObject);

        //Destroying the explosion VFX after a small period of time
        Destroy(explosion_VFX.gameObject, delayTime);
    }
}
