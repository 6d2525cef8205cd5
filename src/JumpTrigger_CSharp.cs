using UnityEngine;

public class JumpTrigger_CSharp : MonoBehaviour {

	// Use this for initialization
	private int ctr;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The object is switched off on the second bullet hit; the first hit is only counted.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == "bulletProjectile")
		{
			ctr++;
			if(ctr > 1) this.gameObject.active = false;
		}
	}
}
