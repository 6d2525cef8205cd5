/*
 * Draws a round boost gauge in the bottom-right corner, with its middle texture rotated by angle,
 * and applies a boost rule through SetBoost. A granted boost winds angle toward 190; once it
 * passes 180, requests are refused until angle drains back below 10. Update resizes the gauge from
 * the screen each frame and moves angle, and OnGUI draws the back, rotated middle and upright
 * front layers.
 */
using UnityEngine;

public class BoostBar_CSharp : MonoBehaviour {
	
	//health bar
    public float health;
    public Texture2D Health_Front;
    public Texture2D Health_Back;

    private Rect rHealth;
    private Rect rHealth_Back;

    private float GUIHealth;
    private float tempHealth;
    
    //boost bar
    public float vel;
    public Texture2D Boost_Front;
    public Texture2D Boost_Mid;
    public Texture2D Boost_Back;
   
    private Rect rCircle;
    
    private Vector2 szPtr;
    
    public float angle;
    public float offset = 1.9f;

    private bool bBoost;
    private bool bCanBoost;
    private bool bReachedMaxBoost;
    
    private float boostTime;
    private float timeAcc;
    
    private int screenWidth;
    private int screenHeight;
    
    private BikeController_CSharp bikeSingleton;

    // Use this for initialization
    void Start () {
        bikeSingleton = BikeController_CSharp.Instance;
		
		GUIHealth = tempHealth = bikeSingleton.GetHealth();

        screenWidth = Screen.width / 10;
        screenHeight = Screen.height / 8;

        rHealth = new Rect(0f, 0f, screenWidth, screenHeight);
        rHealth_Back = new Rect(0f, screenHeight / 3.9f, screenWidth, screenHeight / 1.9f);
        
        // The gauge is a square with side Screen.height/8 (integer division), anchored to the
        // bottom-right corner. At 1080 pixels high it is 135.
        rCircle = new Rect(Screen.width - (screenHeight), Screen.height - (screenHeight), screenHeight, screenHeight);

        szPtr = new Vector2(screenHeight, screenHeight);
        angle = 10f;
        
        bCanBoost = true;
        bReachedMaxBoost = false;
        timeAcc = 0;
    }

    void OnGUI () {
        Vector2 pivot;
        pivot.x = rCircle.x + rCircle.width / 2;
        pivot.y = rCircle.y + rCircle.height / 2;

        GUI.DrawTexture(rCircle, Boost_Back);

        // The GUI matrix is rotated for the middle layer, then rotated back by the same amount so
        // the front layer is drawn upright.
        GUIUtility.RotateAroundPivot(angle % 360, pivot);
        GUI.DrawTexture(rCircle, Boost_Mid);

        GUIUtility.RotateAroundPivot(-angle % 360, pivot);
        GUI.DrawTexture(rCircle, Boost_Front);


    }

    // Update is called once per frame
    void Update () {

        screenWidth = Screen.width/10;
        screenHeight = Screen.height/8; 
        boostTime = Time.deltaTime;
        rCircle.x = Screen.width - (screenHeight);
        rCircle.y = Screen.height - (screenHeight);
        float temp = rCircle.width = rCircle.height = screenHeight;
        szPtr.x = szPtr.y = screenHeight;


        if (bBoost == true) {
            BoostOn();
            
        } else if (bCanBoost == false) {
            // The drain eases angle toward -10 and ends the cooldown as soon as angle falls below
            // 10.
            angle = Mathf.Lerp(angle, -10, boostTime/2);

            if (angle < 10) {
                bCanBoost = true;
                angle = 10;
                bReachedMaxBoost = false;
            }
        }
    
    }

    public bool SetBoost(bool bikeBooster) {
        
        if(bikeBooster) {
		        bCanBoost = true;
			
		        // A boost is granted only while angle is under 180 and the maximum has not been
		        // reached. A refused request keeps the drain running by clearing bCanBoost.
		        if (angle < 180 && bCanBoost && bReachedMaxBoost == false) {
					bBoost = bikeBooster;
			        return true;
		        } else {
		        	bBoost = false;
		        	bReachedMaxBoost = true;
		        	bCanBoost = false;
					return false;			
		        }
        } else {
            // Releasing the boost starts the drain in Update.
            bBoost = bikeBooster;	
			bCanBoost = false;
			return false;	    
		} 
		       
    }

    void BoostOn() {
	    angle = Mathf.Lerp(angle, 190, boostTime*2);
	}          

    public bool IsBoost() {
        return bBoost;
    }

}
