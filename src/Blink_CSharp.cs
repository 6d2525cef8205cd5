/*
 * Pulses a GUI texture's alpha while bIsActive is set, and hides and disables it otherwise.
 */
using UnityEngine;


public class Blink_CSharp : MonoBehaviour {

	public bool bIsActive;
	
	Color showAlpha;
	Color hideAlpha;
	Color currAlpha;

	// Use this for initialization
	void Start () 
	{
		bIsActive = false;
		showAlpha = hideAlpha = currAlpha = guiTexture.color;
		showAlpha.a = 0.34f;
		hideAlpha.a = 0f;
		
		guiTexture.color = hideAlpha;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( bIsActive )
		{
			if( !guiTexture.enabled )
				guiTexture.enabled = true;
			Blink();
		}
		else
		{
			if( guiTexture.enabled )
			{
				guiTexture.enabled = false;
				guiTexture.color = hideAlpha;
				
			}
			
		}
	}
	
	void Blink()
	{
		// PingPong on Time.time * 2 rises from 0 to 0.34 and falls back again, one full cycle
		// every 0.34 seconds.
		currAlpha.a = Mathf.PingPong( Time.time * 2f, showAlpha.a );
		guiTexture.color = currAlpha;
		
	}
}
