/*
 * Raises a wall while it is activated and the bike's GetFMA() is positive, then lowers it back to
 * its start height once the rise has finished or DeActivate is called. Update picks the mode each
 * frame. Rising eases the height toward 35 units above the start and scrolls the textures on every
 * AcceltronMoveAnimation transform. Once the rise ends, bTimeUp sends Update into CloseDown every
 * frame. CloseDown turns on a looping sound and eases back down at a slower rate until the wall is
 * within 0.01 of its start height.
 */
using UnityEngine;

public class AcceltronMove_CSharp : MonoBehaviour {
	
	public	bool	bInitiate;
	private	bool	bTimeUp;
	
	/// <summary>
	/// Target heights, fixed at Start from the wall's world y; CloseDown later overwrites moveUp
	/// with moveDown.
	/// </summary>
	private	float	moveUp;
	private float	moveDown;
	
	/// <summary>
	/// Fraction of the remaining gap closed per second in the Lerp; 1 while rising, 0.3 while
	/// closing.
	/// </summary>
	private	float	damp;
	
	private float	newPosition;
	
	public 	Transform[] AcceltronMoveAnimation;
	
	/// <summary>
	/// Vertical texture offset, shared across all animation renderers and advanced by speed per
	/// second until it passes targetOffset.
	/// </summary>
	private float 	texOffsetY;
	private float	targetOffset;
	private float	speed;
	
	private	float	AcceltronHeight	=	35.0f;
	
	private	Color	moveColor;
	private	Color	upColor;
	private	Color	downColor;
	
	private BikeController_CSharp bikeSingleton;
	
	void Start () {
		
		bInitiate	=	false;
		bTimeUp		=	false;
		
		moveUp		=	transform.position.y	+	AcceltronHeight;
		moveDown	=	transform.position.y	+	0f;
		
		damp		=	1.0f;
		
		texOffsetY	=	0f;
		targetOffset=	2.0f;
		speed		=	5.0f;
		
		upColor		=	new Color(0f,0.5f,0.0f,1f);
		downColor	=	new Color(0.5f,0f,0f,1f);
		
		// Update: with bInitiate true and GetFMA() above 0 the wall rises; otherwise a pending
		// bTimeUp runs CloseDown, else the animation renderers are hidden.
		gameObject.tag	=	"AcceltronWall";
		
		bikeSingleton	=	BikeController_CSharp.Instance;
		
		//
		// Add the audio source..
		//
		
		gameObject.AddComponent<AudioSource>();
		
		audio.loop				=		true;
		audio.playOnAwake		=		true;
		audio.volume			=		.5f;
		audio.clip				=		AudioHolder_CSharp.Instance.accelWall;
		audio.maxDistance		=		200f;
		audio.spread			=		0f;
		audio.minDistance		=		15f;
		audio.dopplerLevel		=		0f;
		audio.enabled			=		false;
		
		// Keeps the sibling "Acceltron Road Block" at a local z of at most 960, leaving x and y
		// unchanged.
		if(transform.parent.transform.FindChild("Acceltron Road Block").transform.localPosition.z	>	960f)
			transform.parent.transform.FindChild("Acceltron Road Block").transform.localPosition	=	new Vector3(transform.parent.transform.FindChild("Acceltron Road Block").transform.localPosition.x,
																													transform.parent.transform.FindChild("Acceltron Road Block").transform.localPosition.y,
																														960);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bInitiate &&	bikeSingleton.GetFMA()	>	0f)
		{
			AcceltronControl();
		}
		else
		{
			if(bTimeUp)
			{
				CloseDown();
				return;
			}
			
			for(int i = 0; i < AcceltronMoveAnimation.Length; i ++)
				AcceltronMoveAnimation[i].gameObject.renderer.enabled=false;
		}
	}
	
	void AcceltronControl()
	{	
	  	// Exponential easing: with damp 1 and a 0.02 s frame, a wall 35 below moveUp moves 0.7
	  	// units, and each later frame closes 2% of what is left.
	  	newPosition	=	Mathf.Lerp(transform.position.y, moveUp, damp*Time.deltaTime);
		
		transform.position = new Vector3(transform.position.x,
										 newPosition,
										 transform.position.z);
		
		// Approximately snaps the final step, so bTimeUp is set once the height reaches moveUp.
		if(Mathf.Approximately(newPosition,moveUp))		
		{
			transform.position = new Vector3(transform.position.x,
											 moveUp,
											 transform.position.z);
			
			newPosition	=	moveUp;
			
			bTimeUp		=	true;
		}
		
		AnimationControl();
	}
	
	void CloseDown()
	{
		// FX volume 0 mutes the loop and any positive value plays it at 0.5; other values keep the
		// previous volume.
		if(AudioHolder_CSharp.Instance.GetFXVolume()	==	0)
		{
			audio.volume	=	0f;
		}
		
		if(AudioHolder_CSharp.Instance.GetFXVolume()	>	0)
		{
			audio.volume	=	.5f;
		}
		
		audio.enabled		=	true;
		
		moveUp				=	moveDown;
		
		damp				=	0.3f;
		
		// Reuses the rising path with the new target, so the texture scroll keeps running while
		// the wall lowers.
		AcceltronControl();
		
		// Within 0.01 of the start height (the easing itself never quite arrives), the loop stops
		// and the wall rests.
		if(Mathf.Abs(newPosition	-	moveDown)	<	0.01f)
		{
			audio.enabled	=	false;
			bTimeUp			=	false;
		}
	}
	
	void AnimationControl()
	{
		for(int i = 0; i < AcceltronMoveAnimation.Length; i ++)
		{
			AcceltronMoveAnimation[i].gameObject.renderer.enabled=true;
		
			AcceltronMoveAnimation[i].gameObject.renderer.material.mainTextureOffset	=	new Vector2(0f, texOffsetY);
		
			// Renderers at index 0 and 1 tile their texture 10 times vertically, later ones 3
			// times.
			if(i	>	1)
			{
				AcceltronMoveAnimation[i].gameObject.renderer.material.mainTextureScale		=	new Vector2(1f, 3f);
			}
		
			else
			{
				AcceltronMoveAnimation[i].gameObject.renderer.material.mainTextureScale		=	new Vector2(1f, 10f);
			}
		}
		
		// With speed 5 and targetOffset 2, the offset wraps to 0 after about 0.4 s.
		texOffsetY	+=	Time.deltaTime * speed;
		
		if(texOffsetY	>	targetOffset)
		{
			texOffsetY	=	0f;
		}
	}
	
    public void Activate()
	{
		bInitiate		=		true;
	}
	
	public void DeActivate()
	{
		bInitiate		=		false;
		// Setting bTimeUp makes the next Update start CloseDown right away, even in mid-rise.
		bTimeUp			=		true;
	}
}
