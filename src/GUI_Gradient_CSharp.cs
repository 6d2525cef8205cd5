using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it does nothing.
/// </summary>
public class GUI_Gradient_CSharp : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	

}
