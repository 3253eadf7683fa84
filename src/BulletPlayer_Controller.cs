/*
 * Drives a pooled player bullet through CharacterController2D, easing horizontal velocity each
 * frame toward normalizedHorizontalSpeed * runSpeed. In FixedUpdate, two pairs of short horizontal
 * linecasts check for hits: a hit on bulletMask with one of the checked tags kills the enemy
 * through EnemyController or EnemyHoaController, and any hit on bulletDoiHuong only removes the
 * bullet. DestroyBulletPlayerWhenOut starts a named coroutine, and DestroyWhenOut despawns the
 * bullet after 1.6 s. The bullet's local position is reset to zero before each despawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using Prime31;


public class BulletPlayer_Controller : MonoBehaviour {
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	CharacterController2D _controller;
	RaycastHit2D _lastControllerColliderHit;
	Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	public float gravity = -36;
	public float runSpeed = 8.8f;
	public float groundDamping = 20;
	public float inAirDamping = 5;
	public LayerMask bulletMask;
	public LayerMask bulletDoiHuong;

	private List<string> listNameBrickTrigger = new List<string>();

	private int numTrigger;
	private bool isDeleteBullet;

    private Transform transform_Cache;


	void Awake () {
		// Needs MainScene.Instance and its camera transforms to exist when the bullet wakes.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;

		_controller = GetComponent<CharacterController2D>();

		// Handlers are attached once in Awake, so a pooled bullet keeps them across spawns.
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

        transform_Cache = transform;
	}

    #region Event Listeners

	void onControllerCollider( RaycastHit2D hit )
	{
		if(hit.normal.y == 1){
			return;
		}
	}
	
	void onTriggerEnterEvent( Collider2D col )
	{

	}

	public bool isLeft;
	void onTriggerExitEvent( Collider2D col )
	{

	}
    #endregion
	void OnTriggerEnter2D (Collider2D col) {
        
    }

    void Update()
	{
		ItemStartRun ();
    }

	void FixedUpdate () {
		// offsetRay is subtracted from Y, so the two lines run 0.056 above and 0.098 below the
		// centre.
		for (int i = 0; i <= 1; i++) {
			float offsetRay;
			if(i == 0){
				offsetRay = - 0.056f;
			}
			else{
				offsetRay = 0.098f;
			}

			RaycastHit2D rayBulletPlayer = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f,transform.position.y - offsetRay),new Vector2(transform.position.x + 0.151f,transform.position.y - offsetRay),bulletMask);
			Debug.DrawLine(new Vector2(transform.position.x - 0.151f,transform.position.y - offsetRay),new Vector2(transform.position.x + 0.151f,transform.position.y - offsetRay),Color.green);
			if(rayBulletPlayer){
				if(rayBulletPlayer.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBI=") || rayBulletPlayer.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBJx") || rayBulletPlayer.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBJxNhoy")){
					rayBulletPlayer.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
					transform.localPosition = Vector3.zero;
					PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
					// Skips the EnemyHoa check for this ray only; the other ray and the second
					// loop still run in the same FixedUpdate.
					continue;
				}
			}
			if(rayBulletPlayer && rayBulletPlayer.transform.gameObject.tag == EncryptManager.getInstance().decode("Ohw2KAUXGhoj")){
				rayBulletPlayer.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				transform.localPosition = Vector3.zero;
				PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
			}
		}
		
		// These lines run 0.038 above and below the centre and are cast right to left.
		for (int i = 0; i <= 1; i++) {
			float offsetRay;
			if(i == 0){
				offsetRay = 0.038f;
			}
			else{
				offsetRay = - 0.038f;
			}
			RaycastHit2D rayBulletPlayerDoiHuong = Physics2D.Linecast(new Vector2(transform.position.x + 0.151f,transform.position.y - offsetRay),new Vector2(transform.position.x - 0.151f,transform.position.y - offsetRay),bulletDoiHuong);
			Debug.DrawLine(new Vector2(transform.position.x + 0.151f,transform.position.y - offsetRay),new Vector2(transform.position.x - 0.151f,transform.position.y - offsetRay),Color.blue);
			if(rayBulletPlayerDoiHuong){
				transform.localPosition = Vector3.zero;
				PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(transform);
			}
		}
	}

	public void DestroyBulletPlayerWhenOut () {
		StartCoroutine(EncryptManager.getInstance().decode("NhYkHRksCyQ/DAUMBwc="));
	}

	IEnumerator DestroyWhenOut () {
		yield return new WaitForSeconds (1.6f);
		// Clears the stored velocity; the despawn paths in FixedUpdate leave it as it is.
		_velocity = Vector3.zero;
        transform.localPosition = Vector3.zero;
        PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
	}

	/// <summary>
	/// Uses groundDamping when grounded and inAirDamping otherwise as the lerp rate; for example,
	/// from 0 toward 8.8 with a damping of 20 and deltaTime 0.02, t is 0.4 and the new x is 3.52.
	/// </summary>
	private void ItemStartRun () {
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

		if( _controller.isGrounded )
		{
			
		}

		_controller.move( _velocity * Time.deltaTime );

		// Reads back the velocity the controller reports after the move, so a collision that
		// blocked movement lowers the speed for the next frame.
		_velocity = _controller.velocity;

	}
}
