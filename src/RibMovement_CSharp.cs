/*
 * Opens or closes three fang children on a rib. Start caches the fangs and their open angles.
 * TriggerMove decides on each call whether they should be open, and Update eases them toward the
 * open angles or back to their rest rotation.
 */
using UnityEngine;

public class RibMovement_CSharp : MonoBehaviour {
	
	private const float thresholdVelocity = 100f;
	
	private Transform[] fangs;
	private Quaternion[] rotation;
	
	private bool bMove;
	
	// Use this for initialization
	void Start () {
		bMove = false;
		
		fangs = new Transform[3];
		rotation = new Quaternion[3];
		
		fangs[0] = transform.FindChild("Fang 1").GetComponent<Transform>();
		fangs[1] = transform.FindChild("Fang 2").GetComponent<Transform>();
		fangs[2] = transform.FindChild("Fang 3").GetComponent<Transform>();
		
		// Fang i opens by i × 20 degrees about z, giving 20, 40 and 60, negated on the object
		// named Rib Right.
		for(int i=1; i<=3; i++){
			if(gameObject.name == "Rib Right")
				rotation[i-1]= Quaternion.Euler(new Vector3(0f, 0f, -i * 20));
			else
				rotation[i-1]= Quaternion.Euler(new Vector3(0f, 0f, i * 20));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bMove)
			FangAnimate();
		else
			FangRetract();
		
	}
	
	/// <summary>
	/// The fangs open only when bTrigger is true and the speed passed in exceeds 100; at any lower
	/// speed they close whatever bTrigger says.
	/// </summary>
	public void TriggerMove(bool bTrigger, float tempBikeVelocity){
		if(tempBikeVelocity > thresholdVelocity)
			bMove = bTrigger;
		else
			bMove = false;
	}
	
	void FangAnimate(){
	        for(int i=0; i<3; i++)
		fangs[i].localRotation = Quaternion.Slerp(fangs[i].localRotation, rotation[i], Time.deltaTime*2);
	}
	
	void FangRetract(){
	        for(int i=0; i<3; i++)
		fangs[i].localRotation = Quaternion.Slerp(fangs[i].localRotation, Quaternion.identity, Time.deltaTime*2);
	}
}
