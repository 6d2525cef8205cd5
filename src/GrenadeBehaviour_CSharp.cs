/*
 * Any collision freezes x and z position and all rotation, leaving only vertical movement.
 */
using UnityEngine;

public class GrenadeBehaviour_CSharp : MonoBehaviour 
{

	void OnCollisionEnter( Collision collision )
	{
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}
}
