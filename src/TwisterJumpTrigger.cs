/*
 * Makes any collider tagged Twister jump by calling DoJump on its TwisterMovement_CSharp.
 */
using UnityEngine;

public class TwisterJumpTrigger : MonoBehaviour 
{
	void OnTriggerEnter (Collider hit)
	{
		if (hit.CompareTag ("Twister"))
		{
			hit.gameObject.GetComponent<TwisterMovement_CSharp>().DoJump();
		}
	}

}
