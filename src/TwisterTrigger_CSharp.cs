using UnityEngine;

/// <summary>
/// Spawns the boss once, when the bike leaves this trigger.
/// </summary>
public class TwisterTrigger_CSharp : MonoBehaviour
{
    //FIELDS

    //The boss to instantiate
    public Transform twisterPrefab;
    
    //Flag to trigger Twister once
    private bool bRunOnce;
    
    //Orientation
    private Vector3 orientation;
    
    //Use this for initialization
    void Start()
    {
        // Cleared after the first spawn, so later exits spawn nothing.
        bRunOnce = true;

        //Changing the orientation 90 degrees on the Y axis to face the bike
        orientation = new Vector3(0, 90, 0);
    }

    //Method to initiate the trigger for Twister
    void OnTriggerExit(Collider hit)
    {
        //Check for bool value once
        if(hit.attachedRigidbody.CompareTag("bike") && bRunOnce == true)
        {
            //Placing Twister 10 meters above the bike on the Y axis
            Vector3 displacement = new Vector3(transform.position.x, BikeController_CSharp.Instance.bikePosition.y + 10.0f, transform.position.z);

            //Instantiating Twisters at displacement position and the designated rotation
            Instantiate(twisterPrefab, displacement, Quaternion.Euler(orientation));
            
            //Toggling the flag
            bRunOnce = false;
        }
    }
}
