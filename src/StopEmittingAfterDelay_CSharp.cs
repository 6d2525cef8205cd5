using UnityEngine;

/// <summary>
/// Holds a delay value, but nothing here reads it.
/// </summary>
public class StopEmittingAfterDelay_CSharp : MonoBehaviour
{
    //PUBLIC FIELDS
    public float delay = 0.1f;
    
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
