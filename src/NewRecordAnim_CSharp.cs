/*
 * Makes a GUI texture blink while bActivate is set and shows it at 0.7 alpha otherwise. Stars
 * pulse between 0.4 and 1.0 alpha at speed 2, and other textures pulse between 0 and 0.6 at speed
 * 5.
 */
using UnityEngine;

public class NewRecordAnim_CSharp : MonoBehaviour {
	
	public bool bActivate;
	
	public bool bIsStar;
	
	private float blinkAlpha;
	
	private Color color;
	
	private float minAlpha;
	
	private float speed;
	
	private float showTime;
	// Use this for initialization
	void Start () {
		blinkAlpha = .6f;
		
		if(bIsStar){
			minAlpha= .4f;
			speed = 2;
		}
		else{
			minAlpha = 0f;
			speed = 5;
		}
		
		bActivate = false;
		
		
		color = guiTexture.color;
		color.a = 0;
		guiTexture.color = color;
		
		showTime = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(bActivate){
			Blink();
		}
		else{
			color.a = .7f;
			guiTexture.color = color;
		}
	}
	
	void Blink(){
		color.a = minAlpha + Mathf.PingPong( Time.realtimeSinceStartup* speed, blinkAlpha);
		guiTexture.color = color;
	}
}
