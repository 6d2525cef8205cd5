using UnityEngine;

/// <summary>
/// Shows an error text on screen, for the expansion-file check.
/// </summary>
public class ErrorText_CSharp : MonoBehaviour {
	
	public void SetErrorText(string error) {
		guiText.text = error;
		guiText.enabled = true;
	}
}
