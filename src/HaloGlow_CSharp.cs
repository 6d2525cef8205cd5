/*
 * Toggles a child named DroneGlow on and off every swapTime seconds. If no such child exists at
 * Start, Update does nothing.
 */
using UnityEngine;

public class HaloGlow_CSharp : MonoBehaviour {

	float timer;
	public float swapTime;

	bool bGlow;

	Transform glowObject;
	bool bCanRun;

	// Use this for initialization
	void Start()
	{
		timer = 0f;
		bGlow = true;
		bCanRun = false;
		if( transform.FindChild( "DroneGlow" ) != null ) 
		{
			glowObject = transform.FindChild( "DroneGlow" ).transform;
			bCanRun = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( bCanRun )
			SwapBeingActive();
	}


	void SwapBeingActive()
	{
		timer += Time.deltaTime;

		// With a swapTime of 0 or less, the glow flips on every frame.
		if(timer > swapTime)
		{
			timer = 0;
			bGlow = !bGlow;
		}

		glowObject.gameObject.SetActive( bGlow );
	}
}
