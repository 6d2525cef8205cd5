/*
 * Sweeps the material's texture scale from (1,0), with y rising and x falling at 0.5 per second,
 * until y reaches 1. After two sweeps it waits five seconds before repeating. The timer starts
 * just above that wait, so the first sweep begins at once.
 */
using UnityEngine;

public class ShockMove_CSharp : MonoBehaviour {
	
	private Vector2 texScale;
	private Vector2 targetScale;
	
	private float speed;
	
	private float timer;
	private float time;
	
	private int ctr;
	
	// Use this for initialization
	void Start () {
		texScale = new Vector2(1, 0);
		targetScale = new Vector2(1, 0);
		speed = 0.5f;
		
		time = 5.0f;
		ctr = 0;
		
		timer = time + .1f;
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		if(timer > time)
			MoveAnimation();
	}
	
	void MoveAnimation(){
		texScale.y += speed * Time.deltaTime;
		texScale.x -= speed * Time.deltaTime;
		renderer.material.mainTextureScale = texScale;
		
		if(texScale.y >= targetScale.x){
			texScale.y =0;
			texScale.x = 1;
			ctr++;
			
			if(ctr > 1){
				timer = 0;
				ctr = 0;
			}
			
		}
	}
}
