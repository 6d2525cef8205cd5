/*
 * Hides every child MeshRenderer on Awake and shows them all again once a collider whose attached
 * rigidbody is tagged "bike" enters the trigger.
 */
using UnityEngine;

public class PlatformSpawn_CSharp : MonoBehaviour {

	private Component [] childBlocks;

	void Awake()
	{
		childBlocks = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer block in childBlocks)
		{
			block.enabled = false;
		}
	}

	void OnTriggerEnter(Collider hit) 
	{
		if (hit.attachedRigidbody.tag == "bike")
		{
			foreach (MeshRenderer block in childBlocks)
			{
				block.enabled = true;
			}
		}
	}

}
