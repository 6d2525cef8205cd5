/*
 * Runs a repeating shock cycle once the parent's local z scale falls below -5, as PurgeActivate's
 * -20.7 beam scale does. For shockTime seconds the texture scale scrolls and the collider is on.
 * The shock then stays off until the timer passes -shockTime/1.5 and resets.
 */
using UnityEngine;

public class PurgeShockActivate_CSharp : MonoBehaviour {

	private bool bActivate;
	private Vector2 texOffset;
	private float speed;
	private float shockTimer, shockTime;

	// Use this for initialization
	void Start () 
	{
		bActivate = false;
		speed = 10f;
		shockTime = Random.Range (2f, 3f);
		shockTimer = 0;
		gameObject.tag = "PurgeShock";
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.parent.transform.localScale.z < -5f && !bActivate)
		{
			bActivate = true;
		}
		if(bActivate)
		{
			ShockAnimation();
		}
	}

	void ShockAnimation()
	{
		shockTimer -= Time.deltaTime;
		if(shockTimer > 0)
		{
			texOffset.y += Time.deltaTime*speed;
			texOffset.x = 1;
			gameObject.collider.enabled = true;
			if(texOffset.y > 2.0) texOffset = Vector2.zero;
		}
		else if (shockTimer < -shockTime/1.5f)
		{
			shockTimer = shockTime;
		}
		else
		{
			texOffset = Vector2.zero;
			gameObject.collider.enabled = false;
		}
		renderer.material.mainTextureScale = texOffset;

	}
}
