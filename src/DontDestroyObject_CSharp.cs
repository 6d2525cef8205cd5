using UnityEngine;

/// <summary>
/// Keeps this object across scene loads.
/// </summary>
public class DontDestroyObject_CSharp : MonoBehaviour
{
    /// <summary>
    /// Not read here.
    /// </summary>
    private int presentLevel;
    
    /// <summary>
    /// A second copy is created each time the scene holding this object is reloaded.
    /// </summary>
    void Awake()
    {
        //Make this instance of the game object persistent
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
