using UnityEngine;

public class PositionDestruction_CSharp : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		CleanUp();
	}

	void CleanUp()
	{
		// Once the object is behind the bike on x it is queued for removal two seconds later.
		if (gameObject.transform.position.x < BikeController_CSharp.Instance.bikePosition.x)
		{
			Destroy(gameObject, 2);
		}
	}
}
