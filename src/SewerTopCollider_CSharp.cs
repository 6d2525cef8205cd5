using UnityEngine;

public class SewerTopCollider_CSharp : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		// The tag is set in Awake, so it already applies before any Start runs.
		gameObject.tag = "SewerTopCollider";
	}
}
