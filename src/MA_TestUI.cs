/*
 * Draws fixed help text in a 450 by 120 box at screen position 20, 40.
 */
using UnityEngine;

public class MA_TestUI : MonoBehaviour {
	public Transform[] spheres;
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so the label is redrawn each
	/// time.
	/// </summary>
	void OnGUI() {
		// left side
		GUI.Label(new Rect(20, 40, 450, 120), "Use left/right arrow keys and left mouse button to play. Music ducks (gets quieter) for explosions, then ramps back up soon after. Sound FX have variations. No code needed to be written for any of the sound triggering or ducking. See ReadMe.pdf for more information on how to set things up." +
			"There are new playlist controls that support multiple playlists!\n\nHappy gaming - DarkTonic, Inc.");
	}
}
