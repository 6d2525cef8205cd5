/*
 * Starts one in-game tutorial the first time the rigidbody tagged "bike" leaves this trigger,
 * choosing it from the inspector flags. Each set flag either freezes time through
 * LevelManager_CSharp or drops Time.timeScale directly, then tells the Tutorials_CSharp singleton
 * which overlay to show. The timed cases also record a real-time start, so Update can unfreeze
 * time and stop the tutorial once showTime seconds have passed.
 */
using UnityEngine;

public class TutorialTrigger_CSharp : MonoBehaviour
{
	public bool bSwipe;
	public bool bRocket;
	public bool bMovingPlatform;
	public bool bSingleDrone;
	public bool bMultipleDrones;
	public bool bRamp;
	public bool bAccletron;
	public bool bHUDexplain;
	public bool bBoostExplain;
	public bool bBrakeExplain;
	
	
	private bool bRunOnce;
	
	private bool bHasStopped;
	private float showTime;
	private float timer;
	
	private Tutorials_CSharp tutorialSingleton;
	private LevelManager_CSharp lvlMgrSingleton;
	
	// Use this for initialization
	void Start ()
	{
		bRunOnce = true;
		tutorialSingleton = Tutorials_CSharp.Instance;
		lvlMgrSingleton = LevelManager_CSharp.Instance;
		bHasStopped = false;
		showTime = 4.0f;
		timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bHasStopped)
		{
			WaitAndResume();
		}
		
	}
	
	void OnTriggerExit(Collider hit)
	{
		// The flags are tested independently, so if several are set, every matching branch runs in
		// order and the last one's timeScale and showTime win.
		if (hit.attachedRigidbody.CompareTag("bike") && bRunOnce)
		{
			GUITex_CSharp.Instance.DisablePauseButton();
			if(bSwipe)
			{
				bRunOnce = false;
				lvlMgrSingleton.FreezeTime();
				tutorialSingleton.StartSwipeTutorial();		// switches the bool SWIPE true in tutorials
			}
			
			if(bRocket)
			{
				bRunOnce = false;
				lvlMgrSingleton.FreezeTime();
				tutorialSingleton.StartRocketTutorial();	// switches the bool ROCKET true in tutorials
			}
			
			if(bMovingPlatform)
			{
				bRunOnce = false;
				lvlMgrSingleton.FreezeTime();
				tutorialSingleton.StartMPTutorial();
			}
			
			if(bSingleDrone)
			{
				bRunOnce = false;

				// Single drone and ramp slow time without setting bHasStopped, so this component
				// never resumes them itself.
				SuddenSlow(0.3f);
				tutorialSingleton.StartDroneTutorial();
			}
			
			if(bMultipleDrones)
			{
				bRunOnce = false;
				SuddenSlow(0.06f);
				// Real time is used because timeScale is now 0.06, so scaled time would run about
				// 17 times slower than the clock.
				timer = Time.realtimeSinceStartup;
				bHasStopped = true;
				showTime = 6.0f;
				tutorialSingleton.ShowMultipleDronesTutorial();
			}
			
			if(bRamp)
			{
				bRunOnce = false;
				SuddenSlow(0.05f);
				tutorialSingleton.StartRampTutorial();
			}
			
			if(bAccletron)
			{
				bRunOnce = false;
				SuddenSlow(0.06f);
				timer = Time.realtimeSinceStartup;
				bHasStopped = true;
				showTime = 4.0f;
				tutorialSingleton.StartAcceltronTutorial();
			}
			if(bHUDexplain)
			{
				bRunOnce = false;
				SuddenSlow(0.06f);
				timer = Time.realtimeSinceStartup;
				bHasStopped = true;
				showTime = 4.0f;
				tutorialSingleton.StartExplainTutorial();
			}
			
			if(bBoostExplain)
			{
				bRunOnce = false;
				SuddenSlow(0.001f);
				timer = Time.realtimeSinceStartup;
				bHasStopped = true;
				showTime = 4.0f;
				tutorialSingleton.StartBoostTutorial();
			}
			
			if(bBrakeExplain)
			{
				bRunOnce = false;
				lvlMgrSingleton.FreezeTime();
				tutorialSingleton.StartBrakeTutorial();
			}
			
		}
	}
	
	void WaitAndResume()
	{
		// With showTime 4 and a start at 100.0 seconds, play resumes on the first frame after
		// 104.0 seconds, whatever timeScale is.
		if (Time.realtimeSinceStartup - timer > showTime)
		{
			bHasStopped = false;
			timer = 0.0f;
			lvlMgrSingleton.UnFreezeTime();
			tutorialSingleton.StopTutorial();
		}
	}
	
	void SlowGameSpeed()
	{
		float test=0.0f;
		Time.timeScale = Mathf.SmoothDamp(Time.timeScale, 0.3f, ref test, 0.25f);
	}
	
	void SuddenSlow(float temp)
	{
		Time.timeScale = temp;
	}
}
