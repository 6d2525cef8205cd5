/*
 * Shows a GUI notice off Android or without external storage. Otherwise it makes sure the main OBB
 * expansion file exists and then opens the first level. On the first OnGUI pass with storage, an
 * existing main file starts loadLevel; a missing one triggers a single FetchOBB and starts
 * loadLevel. loadLevel polls every 0.5 s until the main file path appears. It then loads it
 * through the WWW cache and opens level 1, or shows the WWW error text on failure.
 */
using UnityEngine;
using System.Collections;

public class DownloadObbExample : MonoBehaviour
{
	// main expansion path
	private string expPath;
	private bool downloadStarted = false;
	private bool fetchStarted = false;
	private bool alreadyLogged = false;
	private void OnGUI() {
		if (!GooglePlayDownloader.RunningOnAndroid())
		{
			GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, (float)(Screen.width - 10), 20), "Use GooglePlayDownloader only on Android device!");
			return;
		}
		
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null)
		{
			GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.25f, (float)(Screen.width - 10), 20), "External storage is not available!");
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			if (!alreadyLogged) {
				alreadyLogged = true;
				if (mainPath != null) {
					StartCoroutine (loadLevel ());
				}
			}
			// A missing main file is fetched once; loading then waits for it.
			if (mainPath == null && !fetchStarted) {
				fetchStarted = true;
				GooglePlayDownloader.FetchOBB();
				StartCoroutine (loadLevel ());
			}
		}
	}
	
	// After files are downloaded, we will start loading first level
	protected IEnumerator loadLevel()
	{
		string mainPath;
		do
		{
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		} while (mainPath == null);
		// downloadStarted lets only one running loadLevel go on to load the file.
		if (!downloadStarted)
		{
		 	downloadStarted = true;
			string uri = "file://" + mainPath;
			// Version 0 is passed to LoadFromCacheOrDownload for the local file URI.
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;
			if (www.error != null)
			{
				transform.Find("Error Text").GetComponent<ErrorText_CSharp>().SetErrorText(www.error.ToString());
				
				yield break;
			}
			Application.LoadLevel(1);
		}
	}
}
