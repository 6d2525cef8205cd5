/*
 * Sets the bike's health to zero when touching Bridge Road Straight Collider.
 */
using UnityEngine;

public class BikeStuck_CSharp : MonoBehaviour {

	void OnTriggerEnter(Collider hit) 
	{
		if ( hit.name == "Bridge Road Straight Collider" ) 
		{

			BikeController_CSharp.Instance.SetHealth( 0 );
			print( "I am stuck" );
		}
	}

}
