/*
 * Finds the single scene instance on first access and caches it; each call to Do moves the object
 * 0.002 units along world z.
 */
using UnityEngine;

public class MyTouchSingleton : MonoBehaviour {
	
	private static MyTouchSingleton instance;

	private MyTouchSingleton()
	{
	}

 	public static MyTouchSingleton Instance {
   			get {
     				if (instance == null) {
						instance = FindObjectOfType(typeof(MyTouchSingleton)) as MyTouchSingleton;
     				}
     				return instance;
 		}
	}
	
	public void Do()
	{
		Vector3 temp = transform.position;
		temp.z += 0.002f;
		transform.position = temp;
	}
	
	void Update()
	{
	}
}
