using UnityEngine;

/// <summary>
/// On entry it costs 5 health once and stores the entry velocity; while the bike stays in contact,
/// speed is held at 65 percent of that stored value.
/// </summary>
public class SpikeCollider_CSharp : MonoBehaviour 
{
	//PRIVATE FIELDS

	//Bike singleton instance ref
	private BikeController_CSharp bikeSingleton;
	
	//The bike's velocity
	private Vector3 bikeVelocity;
    
	//Start function
	void Start() 
	{
		bikeSingleton = BikeController_CSharp.Instance;
	}
	
	//Collider damaging the bike on contact
	void OnTriggerEnter(Collider hit)
	{
        // attachedRigidbody is null for colliders without a rigidbody, and this check would then
        // throw.
        if (hit.attachedRigidbody.CompareTag("bike"))
		{
			bikeSingleton.SetHealth(bikeSingleton.GetHealth() - 5);
            
			// This must be captured on entry, or OnTriggerStay would scale a zero vector.
			bikeVelocity = bikeSingleton.GetVelocity(); 
		}
	}
    
	//Collider slowing the bike down while in contact
	void OnTriggerStay(Collider hit)
	{
        if (hit.attachedRigidbody.CompareTag("bike"))
        {
			// This scales the stored entry velocity, not the current one, so the speed does not
			// keep compounding each step.
			bikeSingleton.SetVelocity(bikeVelocity * 0.65f);
		}
	}
}
