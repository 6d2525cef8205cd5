using UnityEngine;

public class GUI_Points_CSharp : MonoBehaviour {
	
	/// <summary>
	/// Cached on first Instance read; FindObjectOfType returns null if no such component is in the
	/// scene.
	/// </summary>
	private static GUI_Points_CSharp instance;						// instance of this class
	
	private Material guiTextColor;									// text color of the points						
	private int totalPoints;										// total tally of points
	private int currentPoints;										// points per interval add / animation
	private int currentTotalPoints;									// total accumulated points that has to be added up to
	private int incrementer;										// points incrementer
	private int pointsCounter;
	
	private bool bAddtoTotal;										// flag - to add to total
	public Transform gui_pointsEarned;								// "+x" GUITexture
	private Vector3 pEInitialPosition;
	
	private Vector3 lastDroneShotPosition;								// last drone shot in world co-ords

	private GUI_Points_CSharp() { }
	
	// instance of the class
	public static GUI_Points_CSharp Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(GUI_Points_CSharp)) as GUI_Points_CSharp;
			}
			return instance;
		}
	}
	
	// Use this for initialization
	void Awake(){
		// gui_pointsEarned must be assigned in the inspector, or Awake throws here.
		pEInitialPosition = gui_pointsEarned.position;
		
		totalPoints = 0;
		currentTotalPoints = totalPoints;
		currentPoints = 0;
		incrementer = 0;
		pointsCounter = 0;
		
		bAddtoTotal = false;
		
		guiText.text = totalPoints.ToString();
		guiText.color = Color.yellow;
	}
	
	// Update is called once per frame
	void Update () {
		
		// add to total points
		if(bAddtoTotal){ 
			ShowPoints();
		}
	}
	
	// retrieve last drone position
	public void LastDronePosition(Vector3 dronePosition){
		lastDroneShotPosition = dronePosition;
	}
	
	// calculate total points
	public void CalculatePoints(int tempPoints){
		bAddtoTotal = true;
		
		guiText.color = Color.red;
		
		// Gains arriving mid-animation add to the target and the same count-up continues toward
		// the new sum.
		currentTotalPoints = currentTotalPoints + tempPoints;
	}
	
	// show Points
	private void ShowPoints(){
		
		// 2 Incrementer - quick animated version
		// add two by two here
		if(totalPoints < currentTotalPoints){
			// Steps two points per frame, so an odd gain overshoots by one and the else branch
			// snaps back; e.g. total 0 to 15 runs 2,4,...,16, then sets 15.
			totalPoints += 2;
		}else{
			// Reached only once the tally is at or past the target, so the kill bonus is sent once
			// per animation, not every frame.
			totalPoints = currentTotalPoints;
			bAddtoTotal = false;
			
			guiText.color = Color.yellow;
			
			// update kill bonus to level manager
			LevelManager_CSharp.Instance.SetKillBonus(totalPoints);
		}
		
		// update point gui
		guiText.text = totalPoints.ToString();
	}
}
