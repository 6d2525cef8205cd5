using UnityEngine;

/// <summary>
/// Minimap highlight: pulses alpha and moves the highlight and player marker along the map in step
/// with bike x.
/// </summary>
public class positionHighlightAnim_CSharp : MonoBehaviour {
	/// <summary>
	/// World x length of a phase; bike x of 20000 maps to one full pathLength on the map.
	/// </summary>
	const float phaseLength = 20000.0f;


	float maxAlpha;
	float minAlpha;
	Color color;

	float currAlpha;
	float speed;
	float startPosition;
	
	Rect highlightPI;
	Rect playerPI;
	
	bool bIsActive;	//wether it is being controlled in the game or not
	
	float pathLength;
	float bikePosition;
	float relativePosition;
	
	// Use this for initialization
	void Start () 
	{
		currAlpha = 0.0f;

		maxAlpha = 1.0f;
		minAlpha = 0.0f;

		speed = 1f;
		pathLength = 0f;
		bikePosition = 0f;
		relativePosition = 0f;
		color = guiTexture.color;

		bIsActive = false;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		HighlightAnimation();		
		
		if( bIsActive )
			Move();
		else
			GUITex_CSharp.Instance.RevokeMiniMap();
	}
	
	void HighlightAnimation()
	{
		// Sawtooth fade: alpha ramps 0 to 1 over one second at speed 1, then jumps back to 0.
		currAlpha += speed * Time.deltaTime;
		
		color.a = currAlpha;
		
		guiTexture.color = color;
		
		if( currAlpha > maxAlpha )
			currAlpha = minAlpha;
		
	}
	
	public void SetPosition(Rect pPI, Rect hPI, float length)
	{
		playerPI = pPI;
		highlightPI = hPI;
		pathLength = length;
		// Until this is called the minimap is revoked every frame.
		bIsActive = true;
	}	
	
	void Move()
	{
		bikePosition = BikeController_CSharp.Instance.bikePosition.x;
		//relative position = this.x + bikeposition.x * (this.lenth / phaselenth)
		relativePosition = highlightPI.x + (bikePosition * (pathLength/phaseLength));
		guiTexture.pixelInset = new Rect( relativePosition, highlightPI.y, highlightPI.width, highlightPI.height );
		
		//move the players position on the map
		//relative position = this.x + bikeposition.x * (this.lenth / phaselenth)
		relativePosition = playerPI.x + (bikePosition * (pathLength/phaseLength));
		transform.parent.FindChild("GUI_PlayerPosition").transform.guiTexture.pixelInset = new Rect( relativePosition, playerPI.y, playerPI.width, playerPI.height );
		
	}
}
