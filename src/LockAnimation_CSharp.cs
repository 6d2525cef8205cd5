using UnityEngine;

public class LockAnimation_CSharp : MonoBehaviour {

	// constants
	private const float lockTime = 0.75f;
	
	// flags
	private bool bActivate;
	private bool bIsLocked;
	
	private bool bMaterialChanged;
	
	// animation
	private Vector3 currentScale;
	private float endScale;
	
	public Material lockedMaterial;
	
	// timer
	private float timer;
	
	// speed
	private float speed;

	// Use this for initialization
	void Start () {
		
		bActivate = false;
		bIsLocked = false;
		
		// scaling variables
		currentScale = new Vector3(1f, 1f, 1f);
		endScale = 0.8f;
		
		transform.localScale = currentScale;
	
		// reset timer
		timer = 0;
	
		// material changed flag
		bMaterialChanged = false;
		
		// first case: other lock points
		speed = 3f;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Shown while pending or locked; markers under "Ramp Hanger" always show and pulse even
		// when idle.
		if(bActivate || bIsLocked){
			
			gameObject.renderer.enabled = true;
			
		}else if(transform.parent.name == "Ramp Hanger"){
			gameObject.renderer.enabled = true;
			
			PreLockAnim();
			
		}else{
			gameObject.renderer.enabled = false;
		}
		
		LockingNow();
	}
	
	// locking into taregt
	private void LockingNow(){
		
		// final animation to lock into target
		if(bIsLocked){
			// after 0.75f
			if(timer > lockTime){
				
				if(!bMaterialChanged){
					transform.renderer.material = lockedMaterial;
					bMaterialChanged = true;
				}
				
			// before 0.75f
			}else{
				
				timer += Time.deltaTime;
				
				// animation
				float tempScale = endScale + Mathf.PingPong(Time.time * 4f, 1.5f);
				currentScale = new Vector3(tempScale, tempScale, tempScale);
				transform.localScale = currentScale;
				
				// maintain lock to always face the camera
				transform.LookAt(Camera.main.transform.position);
			}
			
		}
		
	}
	
	// animation before locking into target
	private void PreLockAnim(){
		
		// trigger ramps
		if(LevelManager_CSharp.Instance.IsTutorialPhase()){
			if(Tutorials_CSharp.Instance.bRamp){
				// In the ramp tutorial the pulse speeds from 3 to 15 to draw attention; it returns
				// to 3 once that step ends and outside tutorial phases.
				speed = 15f;
			}
			else{
				speed = 3f;
			}
		}
		// return to original speed
		else{
			speed = 3f;
		}
		
		float tempScale = endScale + Mathf.PingPong(Time.time * speed, 1f);
		
		currentScale = new Vector3(tempScale, tempScale, tempScale);
		transform.localScale = currentScale;
		
		// maintain lock to always face the camera
		transform.LookAt(Camera.main.transform.position);
	}
	
	// flag: pre lock
	public void Activate(bool bTemp){
		bActivate = bTemp;
	}
	
	// flag: post lock
	public void IsLocked(bool bTemp){
		bIsLocked = bTemp;
	}
}
