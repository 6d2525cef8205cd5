using UnityEngine;

/// <summary>
/// Shows the pause overlay from the level manager's pause flag, which it reads every frame.
/// </summary>
public class PauseMenu_CSharp : MonoBehaviour {
	//Public/Editor variables
	public bool bIsPaused;

	//Private Local variables
	private Color alpha;
	private LevelManager_CSharp lvlMgrScript;

	private Vector2 layout;	
	
	// Use this for initialization
	void Start () {
		bIsPaused = false;
		alpha = guiTexture.color;
		lvlMgrScript = LevelManager_CSharp.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		CheckForPause();
		PauseGame();
	}
	
	//Pause Game by making the GUI Texture visible
	private void PauseGame(){
		if(bIsPaused){
			guiTexture.enabled = true;
			// Looks up a sibling named "GUI_PauseMenuButtons" every frame, so it must exist.
			transform.parent.transform.FindChild("GUI_PauseMenuButtons").transform.guiTexture.enabled = true;

			// Uses real time because time scale may be 0 while paused. Alpha pulses from 0.25 to
			// 0.55 over 4.5 s.
			alpha.a = 0.25f + Mathf.PingPong(Time.realtimeSinceStartup/7.5f, 0.3f);
			guiTexture.color = alpha;
		}
		else{
			guiTexture.enabled = false;
			transform.parent.transform.FindChild("GUI_PauseMenuButtons").transform.guiTexture.enabled = false;

			alpha.a = 0.5f;
			guiTexture.color = alpha;
		}
	}
	
	//Check for level manager's pause variable. Easier that way than creating another public method.
	private void CheckForPause(){
		bIsPaused = lvlMgrScript.GetPause();
	}
}
