/*
 * Fades a full-screen GUI texture to opaque or back to transparent. Awake tags the object and
 * starts it clear. StartFadeOut and StartFadeIn each set a starting colour and a flag, and Update
 * eases the alpha every frame until that flag drops; callers can poll the flags through GetFadeOut
 * and GetFadeIn. If both flags are set, the fade-out runs first.
 */
using UnityEngine;

public class Screenfadeinout_CSharp : MonoBehaviour {
	
	private bool bStarting;
	private bool bEnding;
	
	private Color black, transparent;
	
	void Awake(){
		bStarting = false;
		bEnding = false;
		
		gameObject.tag = "Screen Fade";
		black = transform.guiTexture.color;
		transparent = transform.guiTexture.color;
		black.a = 1f;
		transparent.a = 0f;
		transform.guiTexture.color = transparent;
	
	}
	
	void Update(){
		if(bEnding)
			UpdateFadOut();
		else if (bStarting)
			UpdateFadeIn();
	}
	
	public void StartFadeOut(){
		bEnding = true;
		transform.guiTexture.color = transparent;
	}
	
	public void StartFadeIn(){
		bStarting = true;
		transform.guiTexture.color = black;
	}
	
	void UpdateFadOut(){
		
		// Lerp only nears the target, so the fade-out ends once alpha is within 0.01 of it.
		if(transform.guiTexture.color.a >= 0.99f){
			bEnding = false;
			transform.guiTexture.color = black;
		}
		
		transform.guiTexture.color = Color.Lerp(transform.guiTexture.color, black, 1.5f * Time.deltaTime);
	}
	
	void UpdateFadeIn(){
		if(transform.guiTexture.color.a <= 0f){
			bStarting = false;
			transform.guiTexture.color = transparent;
		}
		
		transform.guiTexture.color = Color.Lerp(transform.guiTexture.color, transparent, 1.5f * Time.deltaTime);
	}
	
	public bool GetFadeIn(){
		return bStarting;
	}
	
	public bool GetFadeOut(){
		return bEnding;
	}
}
