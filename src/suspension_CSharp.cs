using UnityEngine;

/// <summary>
/// Keeps the suspension part on its wheel's position without following its rotation.
/// </summary>
public class suspension_CSharp : MonoBehaviour {
	Vector3 wheelCentre;
	public Transform correspondingWheel;  
	
	// Update is called once per frame
	void Update () 
	{
		wheelCentre = correspondingWheel.position;
		transform.position = wheelCentre;
	}
}
