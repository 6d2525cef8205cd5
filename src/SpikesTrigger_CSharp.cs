using UnityEngine;

/// <summary>
/// A child trigger that starts its parent's spikes and removes itself once the bike leaves.
/// </summary>
public class SpikesTrigger_CSharp : MonoBehaviour
{
    //PRIVATE FIELDS

    //A reference for the SpikesEnable_CSharp script
    private SpikesEnable_CSharp spikeEnableScript;

    //Use this for initialization
    void Start()
    {
        //Accessing from other scripts now that the game has started
        spikeEnableScript = transform.parent.GetComponent<SpikesEnable_CSharp>();
    }

    //Update is called once per frame
    void Update()
    {

    }

    //Collider event when the bike makes contacts
    void OnTriggerEnter(Collider hit)
    {
        //Checking for the valid object
        if(hit.attachedRigidbody.CompareTag("bike"))
        {
            //Activate the spikes
            spikeEnableScript.ActivateSpikes(); 
        }
    }

    //Collider event when the bike exits contact
    void OnTriggerExit(Collider hit)
    {
        //Checking for valid contact between the bike
        if(hit.attachedRigidbody.CompareTag("bike"))
        {
            //Destroy the trigger once the bike has passed
            Destroy(gameObject);
        }
    }
}
