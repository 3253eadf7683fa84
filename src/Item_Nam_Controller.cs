/*
 * Drives an item that first rises slowly out of its spawn spot, then walks along the ground, turns
 * round at bricks, and removes itself once it is behind the camera and low enough. Awake caches a
 * camera height and a target height, hooks the controller's events and starts coroutines by
 * decoded names. Nam_MoveUp lifts the item to the target height and sets startRun, after which
 * Update calls ItemStartRun every frame. Update also probes ahead each frame and reverses speed,
 * sprite facing and probe side together whenever the probe touches the brick mask.
 * Change_normalizedHorizontalSpeed lets other code trigger the same reversal once the item is
 * running.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Nam_Controller : MonoBehaviour
{

	// movement config
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;

	[HideInInspector]
	public float normalizedHorizontalSpeed;
	
	/// <summary>
	/// Set in Awake; ItemStartRun moves the item only through this controller.
	/// </summary>
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	/// <summary>
	/// Captured once in Awake from the camera's position at that moment; DestroyWhenOut compares
	/// against this fixed height, so later vertical camera moves are not reflected.
	/// </summary>
	private float postCamera_EnemyOutY;

	private bool startRun = false;
	private bool readyTriggerHead = false;
	private float posY_StartRun;

	public LayerMask groundMaskBrick;
	/// <summary>
	/// Sideways offset of the brick probe, kept at ±0.21 and flipped with the walking direction: at
	/// -0.21 the probe sits at x + 0.21, ahead of an item moving right.
	/// </summary>
	private float revertBrick = -0.21f;

	void Awake ()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;

		// Nam_MoveUp stops rising and starts the run once y reaches this height, 0.56 above the
		// spawn height.
		posY_StartRun = transform.localPosition.y + 0.56f;

		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
	
		// Positive start value, so the item walks right; ItemStartRun scales it by runSpeed to a
		// target of 0.12 × 6 = 0.72 units per second.
		normalizedHorizontalSpeed = 0.12f;

		// Each call decodes a coroutine name at runtime and starts that coroutine on this
		// component.
		StartCoroutine(EncryptManager.getInstance().decode("NhYkHRksCyQ/DAUMBwc="));
		StartCoroutine(EncryptManager.getInstance().decode("PBI6NiYsBBYCGQ=="));
		StartCoroutine(EncryptManager.getInstance().decode("IBY2DRIXABowDg4xOhY2DQ=="));

	}
	
	void onControllerCollider( RaycastHit2D hit )
	{
		if( hit.normal.y == 1f )
			return;

	}	
	void onTriggerEnterEvent( Collider2D col )
	{
	}	
	void onTriggerExitEvent( Collider2D col )
	{
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("MAE+CgA=")))
		{
			// Records this item on the brick it touches, so the brick's controller knows which
			// item is on it.
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = gameObject; 
		}
	}

	public void Change_normalizedHorizontalSpeed()
	{
		// Ignored while the item is still rising, so it cannot turn before startRun is set.
		if (startRun)
		{
			// All three flips must happen together: the speed sign sets the direction, the x scale
			// mirrors the sprite, and revertBrick moves the probe to the new front side.
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick = revertBrick * -1;
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("MAE+CgA=")))
		{
			// Clears the reference only if this item is still the one recorded, so leaving does
			// not wipe out a different item that entered the same brick later.
			if (col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick == gameObject) col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = null; 
		}
	}	

	void Update()
	{
		// Movement waits for Nam_MoveUp to finish, but the brick probe below runs every frame
		// regardless.
		if (startRun) ItemStartRun();

        RaycastHit2D pos_Nam_Hit;

		// Vertical segment from 0.21 below to 0.211 above the item's center, shifted sideways by
		// -revertBrick; any collider on groundMaskBrick along it counts as a wall to turn from.
		pos_Nam_Hit = Physics2D.Linecast (new Vector3 (transform.position.x - revertBrick, transform.position.y-0.21f), new Vector3 (transform.position.x - revertBrick, transform.position.y+0.211f), groundMaskBrick);
		Debug.DrawLine (new Vector3 (transform.position.x - revertBrick, transform.position.y-0.21f), new Vector3 (transform.position.x - revertBrick, transform.position.y+0.211f), Color.blue);

		if (pos_Nam_Hit.collider != null)
        {
			// Same reversal as Change_normalizedHorizontalSpeed, but without its startRun check.
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick = revertBrick * -1;
        }
	}

	

	IEnumerator ReadyTriggerHead()
	{
		yield return new WaitForSeconds(1.16f);
		readyTriggerHead = true;
	}

	/// <summary>
	/// Checks every 5.1 seconds, and removes the item once it is out of play.
	/// </summary>
	IEnumerator DestroyWhenOut()
	{
		yield return new WaitForSeconds (5.1f);
		// Cutoff is the left camera marker plus camera x, minus a 3.98 margin; the item must be at
		// or left of it and at or below the height cached in Awake to be destroyed.
		postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x;
		postCamera_EnemyOutX = postCamera_EnemyOutX - 3.98f;
		if (postCamera_EnemyOutX >= transform.localPosition.x)
		{
			if (postCamera_EnemyOutY >= transform.localPosition.y)
			{
				Destroy (gameObject);
				yield break;
			}
		}
		// While the item is still in play, this starts another coroutine by a decoded name rather
		// than looping here.
		StartCoroutine(EncryptManager.getInstance().decode("NhYkHRksCyQ/DAUMBwc="));
	}

	void ItemStartRun()
	{
		if (_controller.isGrounded)
		{
			// Zeroing vertical speed on the ground keeps gravity from piling up between frames
			// while walking.
			_velocity.y = 0;	
		}

		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Eases x velocity toward the target by a fraction of the gap each frame: at 60 fps, 20/60
		// ≈ 0.33 of it on the ground and 5/60 ≈ 0.08 in the air.
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;

		// The controller resolves collisions, so the actual displacement can be shorter than
		// velocity × deltaTime.
		_controller.move( _velocity * Time.deltaTime );

		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		while (true)
		{
			// Each step waits at least one frame, so the 560 steps of 0.001 take at least 560
			// frames.
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			if (transform.localPosition.y >= posY_StartRun) 
			{
				startRun = true;
				break;
			}
		}
	}

}
