/*
 * Plays a logo flipbook, then swaps in the title texture and fades it in toward grey. While bLogo
 * is set, Update shows the current frame and re-fits the texture to the screen each frame. The
 * index advances each time more than 0.03 s has built up.
 */
using UnityEngine;

public class ShowTitle_CSharp : MonoBehaviour {

	private bool bLogo;
	public Texture2D[] logoSprite;
	
	private Texture title;
	
	public int index;
	private float perTexTime;
	private float timer;
	private Color zeroAlpha;
	
	private float delayTime;
	private float delayTimer;
	// Use this for initialization
	void Start () {
		index = 0;
		Calibrate();
		
		perTexTime = .03f;
		
		delayTime = 1f;
		delayTimer = 0;
		
		bLogo = true;
		
		zeroAlpha = Color.grey;
		zeroAlpha.a = 0f;
		title = guiTexture.texture;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(bLogo){
			ShowLogo();
			Calibrate();
		}
		else{
			guiTexture.color = Color.Lerp(guiTexture.color, Color.grey, Time.deltaTime / 5);
		}
	}
	
	void Calibrate(){
		if(bLogo){
			guiTexture.pixelInset = new Rect(-Screen.width * .46f * .5f, -Screen.height * .25f, Screen.width * .46f, Screen.height * .5f);
			transform.localPosition = new Vector3(.5f, .5f, 0);
		}
		else{
			// The title layout spans the full screen width, with a height of 0.49 times that
			// width, and sits 0.074 of the screen up from the bottom.
			guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.width * .49f);
			transform.localPosition = new Vector3(0, .074f, 0);
		}
	}
	
	void ShowLogo(){
		timer+= Time.deltaTime;
		
		guiTexture.texture = logoSprite[index];
		if(timer > perTexTime){
			timer = 0;
			// logoSprite must hold at least 315 frames, indices 0 to 314. On the last frame,
			// delayTimer grows only on frames where timer has passed 0.03 s, so the one-second
			// hold adds up those frames' deltas rather than elapsed time. After the hold the logo
			// is hidden and the title layout is applied.
			if(index >= 314){
				delayTimer += Time.deltaTime;
				if(delayTimer > delayTime){
					bLogo = false;
					guiTexture.color = zeroAlpha;
					guiTexture.texture = title;
					Calibrate();
				}
				}
				else{
					index++;
				}
		}
	}
}
