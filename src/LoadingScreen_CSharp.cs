using UnityEngine;

public class LoadingScreen_CSharp : MonoBehaviour {
	
	private Vector2 layout;
	
	private float prevScreenWidth;
	private Color showAlpha;
	
	// Use this for initialization
	void Start () {
		layout = new Vector2(Screen.width, Screen.height);
		prevScreenWidth = layout.x;
		
		// showAlpha calibration
		showAlpha = Color.grey;
		// Grey at 0.65 alpha leaves the scene below partly visible.
		showAlpha.a = 0.65f;
		
		Calibrate();
	}
	
	// Update is called once per frame
	void Update () {
		
		layout = new Vector2(Screen.width, Screen.height);
		
		// new calibration - to only calibrate when screen has been resized
		if(prevScreenWidth != layout.x){
			Calibrate();
		}
		
		// maintain position
		transform.position = new Vector3(0f, 0f, 1f);
	}
	
	// calibration function
	private void Calibrate(){
		
		layout = new Vector2(Screen.width, Screen.height);
		
		// Pixel inset spans the whole screen so the tinted overlay covers all of it.
		Rect r = new Rect(0f, 0f, layout.x, layout.y);
		
		guiTexture.pixelInset = r;
		guiTexture.color = showAlpha;
		
		prevScreenWidth = layout.x;
	}
	
}
