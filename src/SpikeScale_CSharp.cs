using UnityEngine;

/// <summary>
/// Only tags this object as "SPIKES" before anything else starts.
/// </summary>
public class  SpikeScale_CSharp : MonoBehaviour
{
    //PRIVATE METHODS

    //Awake function used to set variables before the game starts
    void Awake()
    {
        //Setting the tag for this set of spikes
        gameObject.tag = "SPIKES";
    }
}
