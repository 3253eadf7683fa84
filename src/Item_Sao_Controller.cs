/*
 * Drives an item that rises a little out of its spawn spot, then bounces along, hopping each time
 * it lands and turning round at bricks, and removes itself once it is behind the camera and low
 * enough. Awake sets up the controller and starts coroutines by decoded names. Nam_MoveUp raises
 * the item 0.2 units and sets startRun, so Update runs ItemStartRun from then on. The brick probe
 * in Update runs every frame and flips speed, sprite facing and probe side together.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Sao_Controller : MonoBehaviour
{

	// movement config
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;

	[HideInInspector]
	private float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;

	private bool startRun = false;
	private float posY_StartRun;

	public LayerMask groundMaskBrick;
	private float revertBrick = -0.21f;

	void Awake ()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;

		// Rising ends 0.2 above the spawn height, which takes 200 steps of 0.001.
		posY_StartRun = transform.localPosition.y + 0.2f;

		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
	
		// Target x speed becomes 0.22 × 8.8 = 1.936 units per second, to the right at first.
		normalizedHorizontalSpeed = 0.22f;

		StartCoroutine(EncryptManager.getInstance().decode("NhYkHRksCyQ/DAUMBwc="));
		StartCoroutine(EncryptManager.getInstance().decode("PBI6NiYsBBYCGQ=="));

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
	}

	void Update()
	{
		if (startRun) ItemStartRun();

        RaycastHit2D pos_Sao_Hit;

		// Same probe as the walking item: a vertical segment from 0.21 below to 0.211 above the
		// center, at x + 0.21 while moving right and at x - 0.21 after a turn.
		pos_Sao_Hit = Physics2D.Linecast (new Vector3 (transform.position.x - revertBrick, transform.position.y-0.21f), new Vector3 (transform.position.x - revertBrick, transform.position.y+0.211f), groundMaskBrick);
		Debug.DrawLine (new Vector3 (transform.position.x - revertBrick, transform.position.y-0.21f), new Vector3 (transform.position.x - revertBrick, transform.position.y+0.211f), Color.blue);

		if (pos_Sao_Hit.collider != null)
        {
			// This class has no public turn method, so in this file only this probe reverses the
			// item.
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick = revertBrick * -1;
        }
	}

	IEnumerator DestroyWhenOut()
	{
		// Like the walking item, this keeps checking, here every 3.6 seconds, until the item is
		// off screen to the left and low enough.
		while (true)
		{
			yield return new WaitForSeconds (3.6f);
			// Cutoff x is the left camera marker plus camera x, minus 3.98; both conditions must
			// hold, and the height limit is the one captured in Awake.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x;
			postCamera_EnemyOutX = postCamera_EnemyOutX - 3.98f;
			if (postCamera_EnemyOutX >= transform.localPosition.x)
			{
				if (postCamera_EnemyOutY >= transform.localPosition.y)
				{
					Destroy (gameObject);
					break;
				}
			}
		}
	}

	void ItemStartRun()
	{
		if (_controller.isGrounded)
		{
			// Relaunches on every landing: sqrt(1.26 × 36) ≈ 6.73 upward, which under gravity 36
			// peaks about 6.73² / 72 ≈ 0.63 units high.
			_velocity.y = Mathf.Sqrt( 1.26f * -gravity );	
		}

		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Lerp clamps the factor Time.deltaTime × damping to 1, so at very low frame rates x
		// velocity jumps straight to the target.
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;

		// Moves through the controller so collisions are resolved; the velocity read back next can
		// differ from what was requested.
		_controller.move( _velocity * Time.deltaTime );

		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;
		while (true)
		{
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
