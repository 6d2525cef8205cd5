using UnityEngine;
public class MA_PlayerControl : MonoBehaviour {
    // Keep track of player's transform component manually,
    // since accessing this is faster than accessing it every frame.
    Transform trans;
    const float MOVE_SPEED = 10f;

    public GameObject ProjectilePrefab;

	// Use this for initialization
	void Awake () {
        useGUILayout = false;   // Disables Unity's GUI at the start of the game, since we don't use it.
        trans = transform;
	}

    void OnCollisionEnter(Collision collision) {
        // "startsWith()" instead of "==" is used because the names of the colliding objects
        // have a "(Clone)" appended to the end of their names when being instantiated.
        if (collision.gameObject.name.StartsWith("Enemy(")) {
            // Once inactive, Update stops running, so the ship neither moves nor fires.
            gameObject.SetActive(false);    // Deactivates itself.  Still keeps all values.
        }
    }

    // Update is called once per frame
    void Update () {
        // Axis value (-1..1) scaled by speed and frame time gives units per second; e.g. full
        // input at 60 fps moves 10 * 1/60 ≈ 0.17 units per frame.
        float horiz = Input.GetAxis("Horizontal") * MOVE_SPEED * Time.deltaTime;

        // position is a struct copy, so x is edited on a local and written back.
        Vector3 tempPos = trans.position;
        tempPos.x += horiz;
        trans.position = tempPos;

        if( Input.GetMouseButtonDown(0) ) {
              Vector3 tempPos2 = trans.position;
              tempPos2.y += 1; // Where to shoot the projectile, relative to the player's transform origin.
              // Spawns with the prefab's own rotation, not the ship's.
              Instantiate(ProjectilePrefab, tempPos2, ProjectilePrefab.transform.rotation);
        }
	}
}
