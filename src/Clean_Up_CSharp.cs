using UnityEngine;
using System.Collections;

/// <summary>
/// Deletes the whole section 2 s after the bike leaves, keeping the number of live sections
/// bounded.
/// </summary>
public class Clean_Up_CSharp : MonoBehaviour
{
    /// <summary>
    /// The parent must hold the whole section, because it is destroyed along with its children.
    /// </summary>
    void OnTriggerExit(Collider hit)
    {
		//Check for the bike
        if (hit.attachedRigidbody.CompareTag("bike"))
        {
            //Delete the parent
            StartCoroutine(DeleteParent());
        }
    }
	
	//Clean the prefabs otherwise the number of prefabs will keep incrementing
    IEnumerator DeleteParent()
    {
        // The delay keeps the section visible until it is off screen.
        yield return new WaitForSeconds(2);
        
        //Destroy all child objects
        Destroy(transform.parent.gameObject);
    }
}
