using UnityEngine;

/// <summary>
/// The level's x/y extent, set in the inspector; the follow camera is kept inside it.
/// </summary>
public class LevelAttributes_CSharp : MonoBehaviour {
	
	private static LevelAttributes_CSharp instance;
	
	public Rect bounds;
	
	private LevelAttributes_CSharp() {}
	
	/// <summary>
	/// Found in the scene on first use and cached; null if the scene has none.
	/// </summary>
	public static LevelAttributes_CSharp GetInstance() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(LevelAttributes_CSharp)) as LevelAttributes_CSharp;
		}
		return instance;
	}
}
