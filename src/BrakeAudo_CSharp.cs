/*
 * Plays the brake sound while the bike brakes with its rear wheel grounded during normal play. It
 * pauses on acceleration, in the air, at phase start or end, or on death. Volume follows the
 * global effects volume each frame.
 */
using UnityEngine;

public class BrakeAudo_CSharp : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		BrakeAudio();
	}
	
	/// <summary>
	/// With an axis of exactly 0 neither branch runs, so the sound keeps its current state.
	/// </summary>
	void BrakeAudio() {
		if (BikeController_CSharp.Instance.GetFMA() < 0 && !audio.isPlaying && BikeController_CSharp.Instance.rearWheel.isGrounded && !LevelManager_CSharp.Instance.GetPhaseEnd() && !LevelManager_CSharp.Instance.GetPhaseStart() && !LevelManager_CSharp.Instance.IsDead()) {
			audio.Play();
		} else if (BikeController_CSharp.Instance.GetFMA() > 0 || ! BikeController_CSharp.Instance.rearWheel.isGrounded || LevelManager_CSharp.Instance.GetPhaseEnd() || LevelManager_CSharp.Instance.GetPhaseStart() || LevelManager_CSharp.Instance.IsDead())  {
			audio.Pause();
		}
		
		if (AudioHolder_CSharp.Instance.GetFXVolume() == 0f) {
			audio.volume = 0;
		}
		
		if (AudioHolder_CSharp.Instance.GetFXVolume() > 0) {
			audio.volume = 0.355f;// Maxvol = 0.355 ... 0.355/33 = 0.011 a volume
		}
	}
}
