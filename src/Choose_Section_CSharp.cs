using UnityEngine;
using System;

/// <summary>
/// On first bike contact, spawns a random section at this section's "Level End" other than one
/// sharing the parent's name.
/// </summary>
public class Choose_Section_CSharp : MonoBehaviour
{
    //PRIVATE FIELDS

    //Reference to the 'Level End' transform where the prefab would instantiate
    private Transform thisLevelEnd;

    //Store the next section prefabs that will get instantiated
    public Transform[] phase1Sections;

    //Store the index where the prefab's array lies to instantiate it
    private int index;

    //Use a vector value to store the level end's transform
    private Vector3 sectionPosition;

    //Check if the bike has been contact with this prefab
    private bool bSectionLoaded;
	
    //Awake function to access transforms and initiate default values
    void Awake()
    {
        // The parent must have a child named "Level End".
        thisLevelEnd = transform.parent.FindChild("Level End").transform;
    }

    //Use this for initialization
    void Start()
    {
        bSectionLoaded = false;
        
        //Storing the transform into a temporary variable
        sectionPosition = new Vector3(thisLevelEnd.position.x, thisLevelEnd.position.y, 0);
    }

    /// <summary>
    /// If every entry's name matches the parent's name, the loop never ends; matching depends on
    /// names, and an instance's name carries a "(Clone)" suffix.
    /// </summary>
    void OnTriggerEnter(Collider hit)
    {
		//Check for the bike
        if (hit.attachedRigidbody.CompareTag("bike") && !bSectionLoaded)
        {
            //Camp this
            while (!bSectionLoaded)
            {
                //Get the index in the array
                index = UnityEngine.Random.Range(0, phase1Sections.Length);

                //Make sure that we don't get the same prefab that's already in the scene
                if (transform.parent.name != phase1Sections[index].name)
                {
                    //Instantiate this prefab
                    Instantiate(phase1Sections[index], sectionPosition, Quaternion.identity);
                    // Logs the chosen section and its spawn point.
                    print(phase1Sections[index].name + "\t" + thisLevelEnd.position);
                    
                    //Break the loop
                    bSectionLoaded = true;
                }

                //If same, get another number so the player doesn't see the same prefab
                else if (gameObject.transform.name == phase1Sections[index].name)
                {
                    // The result of this reroll is overwritten at the top of the loop.
                    index = UnityEngine.Random.Range(0, phase1Sections.Length);
                }
            }
        }
    }
}
