using UnityEngine;

/// <summary>
/// HUD texture that fades in to 0.6 alpha, holds, fades out and repeats while active. The cycle
/// uses real time, so timeScale does not affect it.
/// </summary>
public class UnlockPhaseAnim_CSharp : MonoBehaviour {

	float blinkAlpha;
	float showTime;
	float showStartTime;
	float vel;
	
	public bool bActivate;

	Color color;

	// Use this for initialization
	void Start () 
	{
		blinkAlpha = 0.6f;
		bActivate = false;
		
		color = guiTexture.color;
		color.a = 0f;
		guiTexture.color = color;
		
		showTime = 2.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( bActivate )
			Blink();
		else
		{
			color.a = 0f;
			guiTexture.color = color;
		}
	}

	void Blink()
	{

		// Lerp the raw alpha from its current point to the desired "blinking point". Make sure to multiply this value by real time
		// otherwise its going to change too fast... OR slow after the first few seconds... go figure

		color.a = Mathf.Lerp( color.a, blinkAlpha, Time.realtimeSinceStartup * 0.005f );
		

		guiTexture.color = color;
		
		// If the alpha is higher than somethign and it's trying to show then dont show it anymore
		if( guiTexture.color.a > 0.56f && blinkAlpha > -0.1f )
		{
			if( Time.realtimeSinceStartup - showStartTime > showTime )
			{
				blinkAlpha = 0f;
				showStartTime = Time.realtimeSinceStartup;
				// After the fade-out starts, the 4 s wait applies to the hidden period; the 2 s
				// wait applies to the shown period.
				showTime = 4.0f;

			}
		}

		// If the alpha is lower than something and its gone through its entire showing cycle then show it again
		if( guiTexture.color.a < 0.1f && blinkAlpha < 0.5f )
		{
			if( Time.realtimeSinceStartup - showStartTime > showTime )
			{
				blinkAlpha = 0.6f;
				showStartTime = Time.realtimeSinceStartup;
				showTime = 2f;
			}
		}

	}

	public void Activate() 
	{
		bActivate = true;	
		// Without this reset the first hold would be measured from startup and could end at once.
		showStartTime = Time.realtimeSinceStartup;
	}
}
