/*
 * Moves a side-scrolling enemy with a Prime31 CharacterController2D once the camera's right edge
 * comes near, turns it around at ledges and at bricks ahead, and handles each way it can die.
 * Update waits until the enemy's x falls inside a moving camera threshold, then switches on its
 * colliders and calls EnemyStartRun every frame; the run step applies damping, gravity and, for
 * Enemy3, random jumps, then reads velocity back from the controller. Facing is held jointly by
 * the sign of normalizedHorizontalSpeed, the x scale and the signs of revert and revertBrick,
 * which every turn flips together. Death paths set enemyDie, disable colliders, show a floating
 * score and start coroutines by decoded name, while Enemy2 switches between a still shell and a
 * sliding shell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	/// <summary>
	/// Selects the movement branch in EnemyStartRun, the score and animation used on death, and
	/// whether Awake starts its two extra coroutines.
	/// </summary>
	public TypeEnemy typeEnemy;
	
	/// <summary>
	/// When true, Update also turns the enemy around when no ground is found just ahead of its
	/// front edge.
	/// </summary>
	public bool enemyCanDoiHuong;
	
	/// <summary>
	/// Signed direction times a speed fraction; Awake sets it to -0.12, so the target x velocity is
	/// -0.12 * 6.8 = -0.816 with the default runSpeed.
	/// </summary>
	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;

	private Prime31.CharacterController2D _controller;
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	/// <summary>
	/// Carried between frames; each run step overwrites it with the velocity the controller reports
	/// after moving.
	/// </summary>
	private Vector3 _velocity;

	/// <summary>
	/// Threshold x: the camera's right-edge local x plus the camera's local x plus an offset.
	/// </summary>
	private float postCamera_StartRun; // phai nhieu hon enemy 1 doan thi enemy moi cho chay
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;

	/// <summary>
	/// Set once, when the threshold first reaches the enemy; Enemy4_StartShoot also requires it
	/// before firing.
	/// </summary>
	private bool startRun;

	/// <summary>
	/// While true Update does nothing; for Enemy2 it also marks the still shell, and
	/// ChangeTagEnemy2 clears it again.
	/// </summary>
	public bool enemyDie;
	/// <summary>
	/// Set only by EnemyDie_TriggerHead.
	/// </summary>
	public bool enemyDieTriggerHead;
	public float numScoreEnemyDie;
	
	/// <summary>
	/// True while an Enemy2 shell slides; during that time any enemy it touches is killed.
	/// </summary>
	private bool enemyRuaRunning;
	/// <summary>
	/// Enemy2Die ignores calls while this is false; EnemyRuaReady sets it back to true after 0.1 s.
	/// </summary>
	public bool enemyRuaReady = true;
	private bool enemyRuaIsVer2;
	
	/// <summary>
	/// True while Enemy4_MoveUp runs and false once Enemy4_MoveDown starts; read by Enemy4_Shoot.
	/// </summary>
	private bool enemy4Up = true;
	
	/// <summary>
	/// Exclusive upper bound of the integer jump height drawn in EnemyStartRun; with 5 the height
	/// is 2, 3 or 4.
	/// </summary>
	public int posEnemy3FlyMax;
	
	/// <summary>
	/// Local y limits at which the Enemy4 up and down loops stop.
	/// </summary>
	public float posEnemy4Max, posEnemy4Min;
	
	/// <summary>
	/// Enemy4_StartShoot fires only while local y lies within this inclusive range.
	/// </summary>
	public float posEnemyShootMin, posEnemyShootMax;
	
	/// <summary>
	/// Must stay negative: the Enemy3 jump takes the square root of height times -gravity.
	/// </summary>
	public float gravity = -25f;
	public float runSpeed = 6.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	/// <summary>
	/// Used instead of groundDamping as the Lerp factor while the controller is not grounded.
	/// </summary>
	public float inAirDamping = 5f;
	
	/// <summary>
	/// Layers that count as ground for the ledge probe.
	/// </summary>
	public LayerMask groundMask;
	
	/// <summary>
	/// Fraction of the box width between center and ledge probe; positive probes on the left (x
	/// minus), matching the initial leftward speed. With width 1 the probe sits at x - 0.38.
	/// </summary>
	private float revert = 0.38f;
	/// <summary>
	/// Wider offset for the wall probe, flipped together with revert.
	/// </summary>
	private float revertBrick = 0.56f;
	
	/// <summary>
	/// Layers that count as a wall ahead of the enemy.
	/// </summary>
	public LayerMask groundMaskBrick;
	
	// Collider
	private BoxCollider2D boxCollider2dIns;
	/// <summary>
	/// The child edge collider comes from the first child; Awake throws if the object has no
	/// children.
	/// </summary>
	private EdgeCollider2D edgeColliderIns, edgeColliderChildIns;
	private Rigidbody2D rigidbodyIns;
	
	/// <summary>
	/// Filled in Awake and used by every position read in this class.
	/// </summary>
	public Transform transformCache;
	
	/// <summary>
	/// Caches components, subscribes to the controller's events and gives the enemy its initial
	/// leftward speed.
	/// </summary>
	void Awake()
	{
		boxCollider2dIns = GetComponent<BoxCollider2D>();
		edgeColliderIns = transform.GetComponent<EdgeCollider2D>();
		edgeColliderChildIns = transform.GetChild(0).GetComponent<EdgeCollider2D>();
		rigidbodyIns = GetComponent<Rigidbody2D>();
		
		transformCache = gameObject.transform;
		
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
		
		_animator = GetComponent<tk2dSpriteAnimator>();
		
		// listen to some events for illustration purposes
		_controller = GetComponent<Prime31.CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		normalizedHorizontalSpeed = -0.12f;
		
		// StartCoroutine with a string only finds IEnumerator methods on this component, so each
		// decoded name must match one of them.
		if (typeEnemy == TypeEnemy.Enemy4) 
		{
			this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LT44Hw4WAg=="));
			this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LSAjCBk3IRs4Bh8="));
		}
	}


	#region Event Listeners

	void onControllerCollider(RaycastHit2D hit)
	{
		if (hit.normal.y == 1f)
		{
			return;
		}
	}


	void onTriggerEnterEvent(Collider2D col)
	{
	}


	void onTriggerExitEvent(Collider2D col)
	{
	}
	#endregion
	
	// the Character Controller will no longer trigger OntriggerXXXX methods so you should use the onTriggerXXXX in the CharacterController's events instead. You will receive all triggers including the CharacterController's.
	void OnTriggerEnter2D(Collider2D col)
	{
		// Tag names are decoded at run time. The first branch registers this enemy on the brick it
		// touches, so the brick can reach the enemy standing on it.
		if (col.CompareTag(EncryptManager.getInstance().decode("MAE+CgA=")))
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = this.gameObject;
		} 
		else if (col.CompareTag(EncryptManager.getInstance().decode("Nx0yBBI=")) || col.CompareTag(EncryptManager.getInstance().decode("Nx0yBBJx")) || col.CompareTag(EncryptManager.getInstance().decode("Nx0yBBJxNhoy")))
		{
			// A sliding Enemy2 shell kills whatever enemy it touches under any of the three enemy
			// tags; that object must carry an EnemyController.
			if (typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning) 
			{
				TCore.SoundManager.EnemyDie();
				col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
			}
		} 
		else if (col.CompareTag(EncryptManager.getInstance().decode("NhYkHRksCzwiHQ==")))
		{
			// enemyDie is set before hiding, so Update stays idle if the object is shown again.
			enemyDie = true;
			this.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("MAE+CgA=")))
		{
			// Clears the brick only if this enemy is still the one registered, so an enemy that
			// entered later keeps its registration.
			if (col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == this.gameObject) 
			{
				col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
			}
		}
	}
	
	void Update()
	{
		if (!enemyDie)
		{
			if (!startRun) 
			{
				// Recomputed each frame because the camera moves. Example: right edge at 4 and
				// camera at 10 give 15.88, so an enemy at x 15 starts.
				postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;
				if (postCamera_StartRun >= transformCache.localPosition.x) 
				{
					// The first run step happens in the same frame that startRun is set.
					EnemyStartRun();
					
					startRun = true;
					
					// The colliders are switched on only when the enemy starts running.
					boxCollider2dIns.enabled = true;
					edgeColliderChildIns.enabled = true;
					edgeColliderIns.enabled = true;
				}
			} 
			else 
			{
				EnemyStartRun();
				
				if (enemyCanDoiHuong) 
				{
					// Ledge probe: a vertical line from center height down 0.28 at the front edge;
					// hitting nothing means a drop ahead, so the enemy turns.
					RaycastHit2D hitBrick = Physics2D.Linecast(new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revert, transformCache.position.y), new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revert, transformCache.position.y - 0.28f), groundMask);
					if (hitBrick.collider == null)
					{
						normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
						transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
						
						revertBrick = -revertBrick;
						revert = -revert;
					}
				}
				
				// Wall probe from 0.28 below to 0.1 above center, at the side given by
				// revertBrick; it runs whether or not enemyCanDoiHuong is set, and after a ledge
				// turn in the same frame it already probes the new side.
				RaycastHit2D hitBrickTren = Physics2D.Linecast(new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revertBrick, transformCache.position.y - 0.28f), new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revertBrick, transformCache.position.y + 0.1f), groundMaskBrick);
				if (hitBrickTren.collider != null)
				{
					normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					
					revertBrick = -revertBrick;
					revert = -revert;
				}
			}
		}
	}
	
	/// <summary>
	/// Only Enemy1, Enemy2 and Enemy3 move here; for any other type this method does nothing.
	/// </summary>
	private void EnemyStartRun()
	{
		if (typeEnemy == TypeEnemy.Enemy3) 
		{
			if (_controller.isGrounded)
			{
				// Draws a fresh height on every grounded frame. Example: height 3 with gravity -25
				// gives an upward speed of sqrt(75), about 8.66.
				int value = UnityEngine.Random.Range(2, posEnemy3FlyMax);
				_velocity.y = Mathf.Sqrt(value * 1f * -gravity); // up nhay
			} 
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			
			// At 60 fps on the ground the factor is 20/60, so about a third of the gap to the
			// target speed closes each frame.
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			
			_velocity.y += gravity * Time.deltaTime; // truot xuong
			
			// move takes a displacement, so velocity is scaled by the frame time.
			_controller.move(_velocity * Time.deltaTime);
			
			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;
			
		} 
		else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2)
		{
			// we only want to slow when we're running. When were in the air, grounded goes true for one frame when landing
			if (_controller.isGrounded)
			{
				// Zeroing y on the ground keeps gravity from building up while the enemy walks.
				_velocity.y = 0;
			}
			
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			
			
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor); // chieu x
			
			_velocity.y += gravity * Time.deltaTime; // truot xuong
			
			
			_controller.move(_velocity * Time.deltaTime);
			
			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;
		}
	}
	
	/// <summary>
	/// Hides the object 1.1 s after a death, giving the death motion time to play.
	/// </summary>
	IEnumerator EnemyStartDestroy()
	{
		yield return new WaitForSeconds(1.1f);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hands the body to the Rigidbody2D: the controller is destroyed and gravity, an up-right push
	/// and a spin make it tumble.
	/// </summary>
	public void EnemyDie_TriggerHead()
	{
		// Ends the float, shoot and shell timers, so that none of them moves, fires or revives the
		// dying body.
		this.StopAllCoroutines();
		enemyDie = true;
		enemyDieTriggerHead = true;

		TCore.SoundManager.EnemyFly_Die();

		if (typeEnemy == TypeEnemy.Enemy1)
		{
			MainScene.Instance.InstanceTextScore(100, transformCache.position);
		} 
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			MainScene.Instance.InstanceTextScore(200, transformCache.position);
		} 
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			MainScene.Instance.InstanceTextScore(300, transformCache.position);
			_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJwLTc+DA=="));
		} 
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			MainScene.Instance.InstanceTextScore(300, transformCache.position);
			_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJ3LTc+DA=="));
		}
		
		_controller.platformMask = int.MinValue;
		transformCache.GetChild(0).gameObject.SetActive(false);
		boxCollider2dIns.enabled = false;
		edgeColliderIns.enabled = false;
		// Sorting order 5 draws the falling body above lower-ordered sprites.
		GetComponent<tk2dSprite>().SortingOrder = 5;
		Destroy(_controller);
		
		rigidbodyIns.isKinematic = false;
		rigidbodyIns.gravityScale = 1;
		rigidbodyIns.AddForce(new Vector2(15f, 26f));
		rigidbodyIns.velocity = new Vector2(0, 1);
		rigidbodyIns.AddTorque(-126f);
		
		// Started after StopAllCoroutines, so this coroutine survives it.
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIQBhIlHS8mAQclBhI="));
	}
	
	/// <summary>
	/// enemy2Left is read only for Enemy2; types outside the four listed ignore the call.
	/// </summary>
	public void EnemyDie(bool enemy2Left)
	{
		if (typeEnemy == TypeEnemy.Enemy1)
		{
			Enemy1Die();
		} 
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			Enemy2Die(enemy2Left);
		} 
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			Enemy3Die();
		} 
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			Enemy4Die();
		}
	}

	/// <summary>
	/// Sets enemyDie, so Update stops moving the enemy while the death animation plays.
	/// </summary>
	public void Enemy1Die()
	{
		TCore.SoundManager.EnemyDie();
		boxCollider2dIns.enabled = false;
		edgeColliderIns.enabled = false;
		transformCache.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(100, transformCache.position);
		
		_animator.Play(EncryptManager.getInstance().decode("Fx0yBBJyLR42GVocFhoy"));
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIQBhIlHS8mAQclBhI="));
	}
	
	public void Enemy3Die()
	{
		TCore.SoundManager.EnemyFly_Die();
		boxCollider2dIns.enabled = false;
		edgeColliderIns.enabled = false;
		transformCache.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		
		MainScene.Instance.InstanceTextScore(300, transformCache.position);
		
		_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJwLTc+DA=="));
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIQBhIlHS8mAQclBhI="));
	}

	/// <summary>
	/// First accepted hit turns a moving Enemy2 into a still shell under a new tag. A hit while
	/// enemyDie is true sets it sliding at runSpeed 32, away from the hit side. Once
	/// ChangeTagEnemy2 clears enemyDie, a further hit makes it a still shell again.
	/// </summary>
	public void Enemy2Die(bool enemy2Left)
	{
		TCore.SoundManager.EnemyDie();
		
		_animator.Play(EncryptManager.getInstance().decode("Fx0yBBJxLR42GVocFhoy")); // death ver1
		
		// Calls inside the 0.1 s window still play the sound and animation but change no state.
		if (enemyRuaReady)
		{
			enemyRuaReady = false;
			// die -> chay ->
			if (!enemyDie)
			{
				gameObject.tag = EncryptManager.getInstance().decode("Nx0yBBJxNhoy");
				enemyDie = true;
				enemyRuaRunning = false;
				enemyRuaIsVer2 = true;
			} 
			else
			{
				if (enemyDie) // do chay roi
				{
					// Stopping before starting keeps just one instance of that coroutine running.
					StopCoroutine(EncryptManager.getInstance().decode("MRs2BwwmJhIwLAUmHwpl"));
					this.StartCoroutine(EncryptManager.getInstance().decode("MRs2BwwmJhIwLAUmHwpl")); // di chuyen 
					
					enemyRuaRunning = true;
					// The target speed becomes 32 * 0.12 = 3.84, against 0.816 while walking.
					runSpeed = 32;
					
					// enemy2Left means the shell must move left, so it turns only if it is
					// currently moving right.
					if (enemy2Left)
					{
						if (normalizedHorizontalSpeed > 0)
						{
							normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
							transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
							
							revertBrick = -revertBrick;
							revert = -revert;
						}
					}  
					else 
					{
						if (normalizedHorizontalSpeed < 0)
						{
							normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
							transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
							
							revertBrick = -revertBrick;
							revert = -revert;
						}
					}
				}
			}
			// Started on every accepted call, whichever branch ran.
			this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIRBxIFDAonCw=="));
		}
	}
	
	IEnumerator EnemyRuaReady()
	{
		yield return new WaitForSeconds(0.1f);

		enemyRuaReady = true;
	}
	
	IEnumerator ChangeTagEnemy2()
	{
		// After 0.18 s enemyDie is cleared, letting Update move the shell again.
		yield return new WaitForSeconds(0.18f);
		
		enemyDie = false;
		gameObject.tag = EncryptManager.getInstance().decode("Nx0yBBJx");
	}

	// 1 => 1.7
	IEnumerator Enemy4_MoveUp()
	{
		// Steps 0.012 at most once per frame every 0.008 s; from y 1 to 1.7 takes 59 steps.
		float posAdd = 0.012f;
		enemy4Up = true;
		
		while (true)
		{
			yield return new WaitForSeconds(0.008f);
			transformCache.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y + posAdd, 0);
			if (transformCache.localPosition.y >= posEnemy4Max)
			{
				// At the top it starts another coroutine by decoded name and ends this loop.
				this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LT44Hw4HHQQ5"));
				break;
			}
		}	
	}
	
	IEnumerator Enemy4_MoveDown()
	{
		// Mirror of Enemy4_MoveUp: steps down until posEnemy4Min, then starts a coroutine by
		// decoded name.
		enemy4Up = false;
		float posAdd = 0.012f;

		while (true)
		{
			yield return new WaitForSeconds(0.008f);
			transformCache.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y - posAdd, 0);
			if (transformCache.localPosition.y <= posEnemy4Min)
			{
				this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LT44Hw4WAg=="));
				break;
			}
		}
	}
	
	/// <summary>
	/// StopCoroutine with a string stops only coroutines that were started with the same string.
	/// </summary>
	public void Enemy4Die()
	{
		boxCollider2dIns.enabled = false;
		edgeColliderIns.enabled = false;
		// The float and shoot loops are stopped so that the dead body neither floats nor shoots.
		this.StopCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LT44Hw4WAg=="));
		this.StopCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LT44Hw4HHQQ5"));
		this.StopCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LSAjCBk3IRs4Bh8="));
		this.StopCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LSA/BgQ3"));
		this.StopCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LTI5AAYiBho4By0vCw=="));
		transformCache.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;

		TCore.SoundManager.EnemyFly_Die();
		MainScene.Instance.InstanceTextScore(300, transformCache.position);
			
		_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJ3LTc+DA=="));
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIQBhIlHS8mAQclBhI="));
	}
	
	/// <summary>
	/// Runs until stopped: every 2.2 s, once startRun is set and y is in range, starts two
	/// coroutines and plays an animation by decoded names.
	/// </summary>
	IEnumerator Enemy4_StartShoot()
	{
		while (true)
		{
			yield return new WaitForSeconds(2.2f);
			if (transformCache.localPosition.y >= posEnemyShootMin) // 1.1
			{
				if (transformCache.localPosition.y <= posEnemyShootMax && startRun) // 3.6
				{
					this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LSA/BgQ3"));
					
					_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJ3LSA/BgQ3"));
					this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBJ3LTI5AAYiBho4By0vCw=="));
				}
			}
		}
	}
	
	IEnumerator Enemy4_Shoot()
	{
		// After 0.26 s spawns a pooled bullet and places it 0.6 left of and 0.18 below the enemy's
		// local position.
		yield return new WaitForSeconds(0.26f);
		TCore.SoundManager.EnemyShoot();

		Transform bulletEnemyIns = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("MAY7BQ43LTY5DAY6Rg=="), Vector3.zero, Quaternion.identity);
		bulletEnemyIns.GetComponent<BulletEnemy_Controller>().DestroyBulletEnemyWhenOut();	
		 
		if (enemy4Up)
		{
			bulletEnemyIns.localPosition = new Vector3(transformCache.localPosition.x - 0.6f, transformCache.localPosition.y - 0.18f, 0);
		} 
		else 
		{
			bulletEnemyIns.localPosition = new Vector3(transformCache.localPosition.x - 0.6f, transformCache.localPosition.y - 0.18f, 0);
		}
	}
	
	/// <summary>
	/// Plays an animation named by a decoded string 0.526 s after starting.
	/// </summary>
	IEnumerator Enemy4_AnimationFly()
	{
		yield return new WaitForSeconds(0.526f);
		_animator.Play(EncryptManager.getInstance().decode("Nx0yBBJ3LTU7EA=="));
	}
}
