using UnityEngine;

public class boostAudio_CSharp : MonoBehaviour {

	private bool bRunOnce;

	// Use this for initialization
	void Start () 
	{
		bRunOnce = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		BoostAudio();
	}

	void BoostAudio()
	{
		// Plays only while boosting in a running phase and resumes a paused clip rather than
		// restarting it.
		if( BikeController_CSharp.Instance.bBoost && !audio.isPlaying && !LevelManager_CSharp.Instance.GetPhaseEnd() && !LevelManager_CSharp.Instance.GetPhaseStart() && !LevelManager_CSharp.Instance.IsDead())
			audio.Play();
		else if( !BikeController_CSharp.Instance.bBoost || LevelManager_CSharp.Instance.GetPhaseEnd() || LevelManager_CSharp.Instance.GetPhaseStart() || LevelManager_CSharp.Instance.IsDead())
			audio.Pause();

		// Volume is on or off at a fixed 0.1; the FX level above zero is not scaled.
		if(AudioHolder_CSharp.Instance.GetFXVolume() == 0)
		{
			audio.volume = 0;
		}
		if(AudioHolder_CSharp.Instance.GetFXVolume() > 0)
		{
			audio.volume = 0.1f;
		}
	}
}
