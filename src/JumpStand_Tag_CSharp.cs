using UnityEngine;

public class JumpStand_Tag_CSharp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Sets the tag that JumpRoadControl_CSharp checks on collision; the tag must exist in the
		// project's tag list.
		gameObject.tag = "JumpStand";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
