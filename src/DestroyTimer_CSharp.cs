using UnityEngine;

/// <summary>
/// Once unparented, removes the collider and destroys the object 2.5 s later.
/// </summary>
public class DestroyTimer_CSharp : MonoBehaviour 
{
	float timer;
	
	bool bDestroy;
	
	// Use this for initialization
	void Start () 
	{
		bDestroy = false;
		timer = 2.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Destroy runs every frame after unparenting, requesting removal each time.
		if( bDestroy )
			Destroy();
		else
		{
			DeParentCheck();
		}
	}
	
	void DeParentCheck()
	{
		if( transform.parent == null )
			bDestroy = true; 
	}
	
	void Destroy()
	{
		Destroy( gameObject.collider );
		
		Destroy( gameObject, timer );
	}
}
