using UnityEngine;

public class PhaseEndTitleAnim_CSharp : MonoBehaviour {
	
	private float blinkAlpha;
	
	private Color color;
	
	// Use this for initialization
	void Start () {
		blinkAlpha = .65f;	
		
		
		color = guiTexture.color;
	}
	
	// Update is called once per frame
	void Update () {
		// Visible only while the phase-end state holds; alpha runs 0 to 0.65.
		if(LevelManager_CSharp.Instance.GetPhaseEnd())
			Blink();
		else{
			color.a = 0;
			guiTexture.color = color;
		}
	}
	
	void Blink(){
		color.a = Mathf.PingPong( Time.realtimeSinceStartup* 2, blinkAlpha);
		guiTexture.color = color;
	}
}
