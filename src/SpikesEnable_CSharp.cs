using UnityEngine;

/// <summary>
/// Spike pivots start flat, with scale (2,0,0), and once activated they grow toward 1.5 in y and z.
/// </summary>
public class SpikesEnable_CSharp : MonoBehaviour
{
    //PRIVATE FIELDS
    
    //Max height of each individual spike
    private const float maxSpikeScale = 1.5f;

    //Activate/deactivate
    private bool bActivate;

    //Transform array to get string contents of the spikes transform for fall animation VFX
    private Transform[] spikeScalers;

    //Vector value to store the spikes' transform to animate fall
    private Vector3 spikeScale;

    //Start function
    void Start()
    {
        // The X scale of 2 is fixed; only y and z are animated.
        bActivate = false;

        //Using the X-axis of the Vector value to activate/deactivate the type of trigger
        spikeScale = new Vector3(2, 0, 0);

        // GetComponentsInChildren includes the board itself; only children named "Spike Pivot" are
        // changed.
        spikeScalers = transform.FindChild("Spike Board").transform.GetComponentsInChildren<Transform>();

        //Retrieving the string child named 'Spike Pivot' inside the 'Spike Board'
        foreach(Transform trans in spikeScalers)
        {
            if(trans.gameObject.name == "Spike Pivot")
            {
                //Passing the spikeScale vector value over to this child
                trans.localScale = spikeScale;
            }
        }
    }

    //Update function
    void Update()
    {
        // Once set, this flag is never cleared, so the lerp keeps running every frame.
        if(bActivate)
        {
            //If the spikes have been activated the animation begins
            EnableSpikes();
        }
    }

    //Activate the spikes
    public void ActivateSpikes()
    {
        //Spikes get activated
        bActivate = true;
    }

    //Collider helper function
    void OnTriggerEnter(Collider hit)
    {
        //Checking for the bike
        if(hit.attachedRigidbody.CompareTag("bike"))
        {
            //Animation begins
            bActivate = true;
        }
    }
    
    //Spike animation function
    void EnableSpikes()
    {
        //Getting a vector value out of the string child of the string child
        spikeScalers = transform.FindChild("Spike Board").transform.GetComponentsInChildren<Transform>(); 
        
        //Getting a transform out of spikeScaler which has this vector value
        foreach(Transform spikes in spikeScalers)
        {
            if(spikes.gameObject.name == "Spike Pivot")
            {
                //Increment the spike animation using Lerp
                spikeScale.y = Mathf.Lerp(spikes.localScale.y, maxSpikeScale, Time.deltaTime);
                // Each pivot eases from its own scale. Lerp by deltaTime approaches 1.5
                // exponentially and never quite reaches it; at 60 fps each frame closes about 1.7
                // percent of the remaining gap.
                spikeScale.z = Mathf.Lerp(spikes.localScale.z, maxSpikeScale, Time.deltaTime);

                //Pass the transform to get animated for the game
                spikes.localScale = spikeScale;
            }
        }
    }
}
