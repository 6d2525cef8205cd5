using UnityEngine;

/// <summary>
/// Scrolls the texture's x offset from 2 to 0 at one unit per second, then wraps back to 2, a
/// two-second loop.
/// </summary>
public class TexMoveAnim_CSharp : MonoBehaviour
{
	private Vector2 texOffset;							// Starting offset of our texture!
	private Vector2 targetOffset;						// The offset to which we want our texture to stop at!
	private float speed;										// How fast we want things to move!
	
	// Use this for initialization
	void Start ()
	{
		texOffset = new Vector2 (2.0f, 0.0f);
		targetOffset = new Vector2 (0.0f, 0.0f);
		
		// Start values
		speed = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Call the main code
		MoveAnimation();
	}
	void MoveAnimation()
	{
		// Move the texture offset by speed over time
		texOffset.x -= speed * Time.deltaTime;
		renderer.material.mainTextureOffset = texOffset;
		
		// When we have reached the target, we want to start from the start!
		if (texOffset.x <= targetOffset.x)
		{
			// Resets to the start rather than subtracting, so the overshoot of the last frame is
			// dropped.
			texOffset.x = 2.0f;
		}
	}
	
}
