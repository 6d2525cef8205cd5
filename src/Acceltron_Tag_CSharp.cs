using UnityEngine;

public class Acceltron_Tag_CSharp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Set in Awake so the tag exists before any Start runs.
	/// </summary>
	void Awake()
	{
		gameObject.tag	=	"Acceltron";
	}
}
