/*
 * While Fire1 is held, each frame tilts the child "Recoil Bar" by a steadily growing x angle and
 * shakes it along local x around its resting position, which Awake caches first.
 */
using UnityEngine;

public class GunRecoil_CSharp : MonoBehaviour {
	
	private Transform recoilBar;
	
	private float recoilMoveInt;
	private float recoilMoveDest;
	private float recoilRotation = 1f;
	
	private ShootingScript_CSharp shootScript;
	
	// Use this for initialization
	void Awake () {
		recoilBar = transform.FindChild("Recoil Bar");
		shootScript = (ShootingScript_CSharp)GetComponent(typeof(ShootingScript_CSharp));
		// The starting x is the base that every recoil offset is added to.
		recoilMoveInt = recoilBar.localPosition.x;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButton("Fire1")){
			Recoil();
		}
	}
	
	// Recoil for Burst Firing
	private void Recoil(){
		
		recoilRotation += Time.deltaTime;
		Quaternion rTemp = Quaternion.Euler(new Vector3(recoilRotation, 0f, 7.37f));
		recoilBar.localRotation = rTemp;
		
		// PingPong(4 * time, 0.4) sweeps 0 to 0.4 and back every 0.2 s, so the bar only moves
		// outward from its rest x.
		recoilBar.localPosition = new Vector3(recoilMoveInt + Mathf.PingPong(4 * Time.time, 0.4f), recoilBar.localPosition.y, recoilBar.localPosition.z);
	}
	
}
