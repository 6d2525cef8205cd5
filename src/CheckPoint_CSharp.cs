/*
 * Watches its trigger for exiting objects tagged Shield.
 */
using UnityEngine;

public class CheckPoint_CSharp : MonoBehaviour 
{

	
	Transform[] gameBlocks;
	
	// Use this for initialization
	void Start () 
	{
		
	}

	void OnTriggerExit( Collider hit )
	{
		if( hit.gameObject.CompareTag( "Shield" ) )
		{
			
		}
	}
}
