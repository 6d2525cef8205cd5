using UnityEngine;
using System.Collections;

public class TouchToStart_CSharp : MonoBehaviour
{
	private bool bRunOnce;
	
	// Use this for initialization
	void Awake ()
	{
		bRunOnce = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Call the main check for touch code
		CheckForTouch();
	}
	void CheckForTouch()
	{
		// Exactly one touch is required; a multi-touch start is ignored until a single finger
		// remains.
		if (Input.touches.Length == 1 && bRunOnce)
		{
			bRunOnce = false;
			// bRunOnce is cleared first so repeated touches during the wait start no second load.
			StartCoroutine(WaitAndLoad());
		}
	}
	
	IEnumerator WaitAndLoad()
	{
		LevelManager_CSharp.Instance.IsLoadingLevel();
        yield return new WaitForSeconds(2);
		Application.LoadLevel(2);
	}
}
