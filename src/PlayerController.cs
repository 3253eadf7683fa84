/*
 * Drives a 2D platformer player. Update reads the arrow keys and the on-screen button flags, picks
 * an animation from the GameContex power-up flags, applies gravity and damped horizontal speed,
 * moves through CharacterController2D, pushes the camera right and clamps the player to its left
 * edge. FixedUpdate runs Manager_LineCast: its downward line casts handle stomps and side contact
 * with enemies, and its short casts above the head hit bricks. OnTriggerEnter2D handles pickups,
 * the level end and enemy touches, sharing the GameContex flags, baovePlayer and playerDie with
 * those paths. The button handlers bound in Start only set flags or velocities, and coroutines
 * time cooldowns, the post-hit window, death and level exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using TCore;
using PathologicalGames;

/// <summary>
/// Expects CharacterController2D, tk2dSpriteAnimator, Rigidbody2D, BoxCollider2D and tk2dSprite on
/// the same GameObject, because Awake, Start and the death paths fetch them with GetComponent.
/// </summary>
public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Target direction and scale for this frame: 0.66 right, -0.66 left or 0. Update multiplies it
    /// by runSpeed in its Lerp.
    /// </summary>
    [HideInInspector]
    private float normalizedHorizontalSpeed;

    /// <summary>
    /// Moves the player and reports isGrounded and the post-move velocity. Awake fetches it and
    /// subscribes to its events, and the death and PlayerTrigger_ paths destroy it.
    /// </summary>
    public CharacterController2D _controller;
    public tk2dSpriteAnimator _animator;
    private RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Carried between frames. Update adds damping and gravity, moves by it, then replaces it with
    /// the controller's resulting velocity. The jump handlers and stomps write y directly.
    /// </summary>
    public Vector3 _velocity;
    /// <summary>
    /// Update applies 0.56 of this per second. The jump formulas negate it, so it has to stay
    /// negative, or Mathf.Sqrt gets a negative argument and returns NaN.
    /// </summary>
    public float gravity = -5f;
    public float runSpeed = 6f;
    public float groundDamping = 2f; // how fast do we change direction? higher means faster
    public float inAirDamping = 5f;
    /// <summary>
    /// Scales the ground jump and the stomp bounce. Pickups and hits set it to 1.2, which with the
    /// defaults lowers the ground jump speed from about 3.81 to 2.95.
    /// </summary>
    public float jumpHeight = 2f;

    /// <summary>
    /// Left limit for the player's x, derived from the postLeftCamera marker plus the camera x.
    /// Update raises it as the camera advances and pushes the player back to it.
    /// </summary>
    private float postLeftCamera_Cache;
    private float postPlayer_DieY;

    /// <summary>
    /// While true, enemy touches and side contacts skip damage. It is set after a hit that shrinks
    /// the player, and Finish_BaoVe clears it one second after starting.
    /// </summary>
    public bool baovePlayer;
    private Rigidbody2D rigidbody2Dins;
    private BoxCollider2D collider2D;

    /// <summary>
    /// Cached transform used for every position and facing read.
    /// </summary>
    private Transform transformGameObjCache;
    /// <summary>
    /// Once true, Update stops normal control and runs its death branch each frame, and FixedUpdate
    /// stops the line casts.
    /// </summary>
    public bool playerDie;
    public GameObject bullet_Obj;
    private float yLineCastChange;

    /// <summary>
    /// True between shoot button down and up. While it is set, Update plays the shoot animation
    /// over the movement one.
    /// </summary>
    private bool isShoot;

    /// <summary>
    /// Blocks a second hold boost until the jump button is released.
    /// </summary>
    private bool isPlayerJumpX2;
    /// <summary>
    /// Allows the hold boost in Btn_PlayerJumpPress. A jump press while grounded sets it; release,
    /// a boost, a double tap or a head hit on a matching brick clears it.
    /// </summary>
    public bool isOkPressX2;
    /// <summary>
    /// Counts Btn_PlayerJumpPress calls since the last release; the boost fires on the twelfth.
    /// </summary>
    private int timePressJump;
    /// <summary>
    /// Shooting cooldown flag: each shot clears it, and ReadyShootAgain sets it back after 0.268 s.
    /// </summary>
    private bool readyShootAgain = true;

    /// <summary>
    /// Must be non-null for the down button to do anything. Btn_PlayerDownDown reads its
    /// MatCongController to choose between isDoc and isNgang.
    /// </summary>
    public GameObject matCongTrigger = null;
    /// <summary>
    /// Set by both PlayerTrigger_ methods. It stops FixedUpdate from running the line casts while
    /// the player is moved by script.
    /// </summary>
    private bool isTriggerMatCong;
    /// <summary>
    /// Shown during the post-hit window and hidden by Finish_BaoVe.
    /// </summary>
    public GameObject shieldObj;

    /// <summary>
    /// Short window after a grounded jump press; a second press inside it gives the double-tap
    /// jump. ReadyJumpX2Again clears it after 0.268 s.
    /// </summary>
    public bool jumpX2ClickDup = false;


    /// <summary>
    /// The CharacterController2D must be on this GameObject, because its events are subscribed
    /// right after the lookup and before the first move.
    /// </summary>
    void Awake()
    {
        _animator = GetComponent<tk2dSpriteAnimator>();

        // listen to some events for illustration purposes
        _controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;
    }

    /// <summary>
    /// Per-cast x offset and downward reach for Manager_LineCast, rewritten for each cast.
    /// </summary>
    private float xBonus;
	private float yBonus;

    /// <summary>
    /// Start height of each cast relative to the player: +0.2 for the three body casts and -0.468
    /// for the five foot casts.
    /// </summary>
    private float yBonusTop;
    /// <summary>
    /// Runs after Awake and needs MainScene.Instance ready. It caches the first left limit with a
    /// 0.198 offset (Update later uses 0.1) and binds the on-screen buttons. The Up handlers clear
    /// what the Down handlers set, so each pair has to stay bound together.
    /// </summary>
    void Start()
    {
        postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;
        MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
        MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);
        MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
        MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);
        MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);
        MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
        MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);
        MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumpUp);
        MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);
        MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);
        MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);
        // Cached for the death and PlayerTrigger_ paths, which switch the body to dynamic physics.
        rigidbody2Dins = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<BoxCollider2D>();
        transformGameObjCache = transform;
    }

    #region Event Listeners

    /// <summary>
    /// Fires for each controller collision. Flat ground hits, with normal.y exactly 1, return
    /// early, and the remaining cases do nothing.
    /// </summary>
    void onControllerCollider( RaycastHit2D hit )
    {
        // bail out on plain old ground hits cause they arent very interesting
        if( hit.normal.y == 1f )
            return;
    }


    /// <summary>
    /// Subscribed in Awake but empty, so controller trigger events have no effect here.
    /// </summary>
    void onTriggerEnterEvent( Collider2D col )
    {
    }


    void onTriggerExitEvent( Collider2D col )
    {
    }

    #endregion
	/// <summary>
	/// Unity trigger callback. It compares the other collider's tag against decoded strings and
	/// runs the first branch that matches.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{

        // Growth pickup: sets isSupperMario, nudges the player up 0.06 and scores 1000 at the
        // item. It then disables the item and parents a new effectAnItem at the player's origin,
        // so the effect follows the player.
        if (col.tag == EncryptManager.getInstance().decode("PBI6NjsrHR0wHQQ="))
        {
            SoundManager.ToSupper();
            GameContex.isSupperMario = true;
            transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x, transformGameObjCache.localPosition.y + 0.06f, 0);
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACw9HAYz"));
            jumpHeight = 1.2f;

            col.gameObject.SetActive(false);
            GameObject obj = (GameObject)(Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity));
            Transform trans = obj.transform;
            trans.parent = transformGameObjCache;
            trans.localPosition = new Vector3(0, 0, 0);
        }


        else if (col.tag == EncryptManager.getInstance().decode("Ohw2"))
        {
            // Second pickup type. When already powered up, it grants shooting and shows the shoot
            // button; otherwise it acts like the growth pickup with a 0.05 nudge.
            if (GameContex.isSupperMario)
            {
                SoundManager.Trigger_Item();
                GameContex.isShooting = true;
                MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(true);
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LRkiBBs="));
            }
            else
            {
                SoundManager.ToSupper();
                GameContex.isSupperMario = true;
                transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x, transformGameObjCache.localPosition.y + 0.05f, 0);
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACw9HAYz"));
                jumpHeight = 1.2f;
            }

            // Both cases consume the item and spawn the effect on the player.
            col.gameObject.SetActive(false);
            GameObject obj = (GameObject)(Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity));
            Transform trans = obj.transform;
            trans.parent = transformGameObjCache;
            trans.localPosition = new Vector3(0, 0, 0);
        }


        else if (col.tag == EncryptManager.getInstance().decode("IRI4"))
        {
            // Shield pickup: sets isShield, which the enemy-contact branches check first, nudges
            // the player up 0.05 and starts a coroutine by decoded name.
            SoundManager.Trigger_Item();
            GameContex.isShield = true;
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("AQc2GzQpBx4n"));
            col.gameObject.SetActive(false);
            transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x, transformGameObjCache.localPosition.y + 0.05f, 0);
            StartCoroutine(EncryptManager.getInstance().decode("IBY6Bh0mIRs+DAcnIQc2Gw=="));

            GameObject obj = (GameObject)(Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity));
            Transform trans = obj.transform;
            trans.parent = transformGameObjCache;
            trans.localPosition = new Vector3(0, 0, 0);
        }

        else if (col.tag == EncryptManager.getInstance().decode("MRwjKgQ="))
        {
            // Level-end trigger. It finds the object named by a decoded prefix plus a level index,
            // calls LaCo_MoveDown on it and sets nextLevel to the following level.
            SoundManager.KeoCo();
            GameObject obj;
            // Levels below 12 use their own number. From 12 on, the index cycles through 4..11:
            // level 12 gives ((12-4)%8)+4 = 4, level 19 gives 11, and level 20 gives 4 again.
            if (GameContex.curLevel < 12)
            {
                obj = GameObject.Find(EncryptManager.getInstance().decode("PhIUBicmBBY7") + GameContex.curLevel);
            }
            else
            {
                obj = GameObject.Find(EncryptManager.getInstance().decode("PhIUBicmBBY7") + (((GameContex.curLevel - 4) % 8) + 4));
            }
            // An object with that exact name must exist in the scene for this call to work.
            obj.GetComponent<CotCoControler>().LaCo_MoveDown();
            StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xJRo5"));
            GameContex.nextLevel = GameContex.curLevel + 1;
        }

        else if (col.tag == EncryptManager.getInstance().decode("Ohw2KAUXGhoj") || col.tag == EncryptManager.getInstance().decode("MAY7BQ43Nx0yBBI="))
        {

            // The second tag belongs to a pooled object. It goes back to the pool on any touch,
            // before the damage check runs.
            if (col.tag == EncryptManager.getInstance().decode("MAY7BQ43Nx0yBBI="))
            {
                PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(col.gameObject.transform);
            }

            // While baovePlayer is set, these touches are ignored entirely.
            if (!baovePlayer)
            {

                // With a shield, only the first tag's EnemyHoaController is killed; the pooled
                // object was already despawned above.
                if (GameContex.isShield)
                {
                    if (col.tag == EncryptManager.getInstance().decode("Ohw2KAUXGhoj"))
                    {
                        col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
                    }
                }
                else
                {
                    // An unshielded hit removes shooting and hides its button before choosing
                    // between shrinking and dying.
                    GameContex.isShooting = false;
                    MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
                    if (GameContex.isSupperMario)
                    {
                        // Powered up: shrink back and set jumpHeight to 1.2. It then turns on
                        // baovePlayer and shieldObj so that following touches are ignored until
                        // they are cleared.
                        _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcGxc7DA=="));
                        GameContex.isSupperMario = false;
                        transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x, transformGameObjCache.localPosition.y + 0.05f , 0);
                        SoundManager.ToSmall();
                        jumpHeight = 1.2f;
                        baovePlayer = true;
                        shieldObj.SetActive(true);
                        StartCoroutine(EncryptManager.getInstance().decode("NBo5ABgrLTE2Bj0m"));
                    }
                    else
                    {
                        // Small: death. The collider is disabled and the CharacterController2D
                        // destroyed, so physics alone launches the body with a force, a (1, 3)
                        // velocity and a spin. The sorting order changes to 5.
                        collider2D.enabled = false;
                        GetComponent<tk2dSprite>().SortingOrder = 5;
                        playerDie = true;
                        Destroy(_controller);
                        rigidbody2Dins.isKinematic = false;
                        rigidbody2Dins.gravityScale = 1;
                        rigidbody2Dins.AddForce(new Vector2(5, 6));
                        rigidbody2Dins.velocity = new Vector2(1, 3);
                        rigidbody2Dins.AddTorque(-26);
                    }
                }
            }
        }
        else if (col.CompareTag(EncryptManager.getInstance().decode("NhYkHRksCzwiHQ==")))
        {
            // This tag kills outright; the shield, baovePlayer and power-up state are not checked.
            playerDie = true;
        }

    }

    /// <summary>
    /// Ends the post-hit window one second after starting: hides shieldObj and clears baovePlayer.
    /// </summary>
    private IEnumerator Finish_BaoVe()
    {
        yield return new WaitForSeconds(1f);
        shieldObj.SetActive(false);
        baovePlayer = false;
    }

	/// <summary>
	/// Runs the movement step in a fixed order: ground reset, input and animation, jump, damping,
	/// gravity, drop-through, move, camera, clamp, then read back velocity. Reading velocity back
	/// before the move, for example, would lose the collision results.
	/// </summary>
	void Update()
	{
        if (!playerDie)
        {
            // Zero vertical speed on the ground so gravity doesn't build up while standing.
            if (_controller.isGrounded)
            {
                _velocity.y = 0;
            }


            // Keyboard and on-screen flag both count; right wins when both directions are held.
            if (Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight)
            {
                normalizedHorizontalSpeed = 0.66f;
                // Facing is the sign of localScale.x. Flip it only when it points the wrong way,
                // so its size is kept.
                if (transformGameObjCache.localScale.x < 0f)
                {
                    transformGameObjCache.localScale = new Vector3(-transformGameObjCache.localScale.x, transformGameObjCache.localScale.y, transformGameObjCache.localScale.z);
                }
                // Animations change only on the ground, so the jump animation keeps playing in the
                // air.
                if (_controller.isGrounded)
                {
                    // When this stored PlayerPrefs string equals the decoded value, a separate
                    // animation set is used and the power-up flags don't affect the animation.
                    if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode("Qg=="))
                    {
                        _animator.Play(EncryptManager.getInstance().decode("FBI8DDQxBx0="));
                    }
                    else
                    {
                        // Otherwise the first set flag picks the animation: shield, then shooting,
                        // then powered up, then small.
                        if (GameContex.isShield)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("AQc2GzQxBx0="));
                        }
                        else if (GameContex.isShooting)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LQEiBw=="));
                        }
                        else if (GameContex.isSupperMario)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACwlHAU="));
                        }
                        else
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcAAY5"));
                        }
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft)
            {
                // Mirror of the right branch.
                normalizedHorizontalSpeed = -0.66f;
                if (transformGameObjCache.localScale.x > 0f)
                {
                    transformGameObjCache.localScale = new Vector3(-transformGameObjCache.localScale.x, transformGameObjCache.localScale.y, transformGameObjCache.localScale.z);
                }

                if (_controller.isGrounded)
                {
                    if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode("Qg=="))
                    {
                        _animator.Play(EncryptManager.getInstance().decode("FBI8DDQxBx0="));
                    }
                    else
                    {
                        if (GameContex.isShield)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("AQc2GzQxBx0="));
                        }
                        else if (GameContex.isShooting)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LQEiBw=="));
                        }
                        else if (GameContex.isSupperMario)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACwlHAU="));
                        }
                        else
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcAAY5"));
                        }
                    }
                }
            }
            else
            {
                // No direction: target speed 0. On the ground, horizontal velocity is zeroed at
                // once instead of damped, so the player stops without sliding.
                normalizedHorizontalSpeed = 0;
                if (_controller.isGrounded)
                {
                    _velocity.x = 0;
                    if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode("Qg=="))
                    {
                        _animator.Play(EncryptManager.getInstance().decode("FBI8DDQqFh8y"));
                    }
                    else
                    {
                        if (GameContex.isShield)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("AQc2GzQqFh8y"));
                        }
                        else if (GameContex.isShooting)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LRozBQ4="));
                        }
                        else if (GameContex.isSupperMario)
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACw+DQcm"));
                        }
                        else
                        {
                            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcGxc7DA=="));
                        }
                    }
                }
            }


            // Played after the movement animation, so it overrides it each frame the shoot button
            // is held.
            if (isShoot)
            {
                _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LQA/BgQ3"));
            }

            // we can only jump whilst grounded
            if ((_controller.isGrounded && Input.GetKeyDown(KeyCode.UpArrow)) || (_controller.isGrounded && MainScene.Instance.isPlayerJump))
            {
                // v = sqrt(1.45 × jumpHeight × −gravity), which with the defaults is sqrt(14.5) ≈
                // 3.81. With falling at 0.56 × 5 = 2.8 per second, the apex is v²/5.6 ≈ 2.6 units,
                // about 1.29 × jumpHeight.
                _velocity.y = Mathf.Sqrt(1.45f * jumpHeight * -gravity);
                if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode("Qg=="))
                {
                    _animator.Play(EncryptManager.getInstance().decode("FBI8DDQpBx4n"));
                }
                else
                {
                    if (GameContex.isShield)
                    {

                        _animator.Play(EncryptManager.getInstance().decode("AQc2GzQpBx4n"));
                    }
                    else if (GameContex.isShooting)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LRkiBBs="));
                    }
                    else if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACw9HAYz"));
                    }
                    else
                    {
                        _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcGAY6GQ=="));
                    }
                }
                // Consumes the on-screen request. If the button was pressed in the air, the flag
                // stays set until landing or release.
                MainScene.Instance.isPlayerJump = false;
            }

            // apply horizontal speed smoothing it
            var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
            // Lerps toward normalizedHorizontalSpeed × runSpeed (3.96 with the defaults). At 60
            // fps each frame closes 2/60 ≈ 0.033 of the gap on the ground and 5/60 ≈ 0.083 in the
            // air.
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

            // apply gravity before moving
            _velocity.y += gravity * 0.56f * Time.deltaTime;

            // if holding down bump up our movement amount and turn off one way platform detection for a frame.
            // this lets us jump down through one way platforms
            if (_controller.isGrounded && Input.GetKey(KeyCode.DownArrow))
            {
                _velocity.y *= 3f;
                _controller.ignoreOneWayPlatformsThisFrame = true;
            }
            // The controller resolves collisions and takes a displacement, hence the multiply by
            // deltaTime.
            _controller.move(_velocity * Time.deltaTime);
            // The camera follows only while moving right or standing still, and only once the
            // player passes its x, so this code never moves it left. The left limit is then
            // recalculated from the new camera x with a 0.1 offset.
            if (normalizedHorizontalSpeed >= 0)
            {
                if (transformGameObjCache.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x)
                {
                    MainScene.Instance.cameraObj.localPosition = new Vector3(transformGameObjCache.localPosition.x, MainScene.Instance.cameraObj.localPosition.y, -10f);
                    postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
                }
            }
            // Clamps to the left limit so the player can't walk back off screen; y is kept and z
            // forced to 0.
            if (transformGameObjCache.localPosition.x < postLeftCamera_Cache)
            {
                transformGameObjCache.localPosition = new Vector3(postLeftCamera_Cache, transformGameObjCache.localPosition.y, 0);
            }
            // Reads back the controller's velocity so landings and wall hits carry into the next
            // frame.
            _velocity = _controller.velocity;
        }
        else
        {
            // Runs every frame while playerDie is set. It replays the death animation and starts a
            // coroutine by decoded name each time, so whatever it starts has to tolerate repeated
            // starts.
            if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode("Qg=="))
            {
                _animator.Play(EncryptManager.getInstance().decode("FBI8DDQqFh8y"));
            }
            else
            {
                _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcFhoy"));
            }
            StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xNhoy"));
        }


    }

    /// <summary>
    /// The line casts run in the physics step and stop once playerDie or isTriggerMatCong is set.
    /// </summary>
    private void FixedUpdate()
    {
        if (!playerDie && !isTriggerMatCong)
        {
            Manager_LineCast();

        }
    }

    /// <summary>
    /// posAfter keeps the y from the previous Manager_LineCast call, so posBefore &lt; posAfter
    /// means the player has moved down since then, that is, it is falling.
    /// </summary>
    private float posBefore;
    private float posAfter;
    /// <summary>
    /// Casts eight vertical segments against layerEnemy for stomps and side hits, then three short
    /// segments above the head against mask_HeadTrigger for bricks. Each break only leaves the
    /// current segment's hits, and the outer loop still runs the rest, so one step can handle
    /// several enemies.
    /// </summary>
    void Manager_LineCast()
    {
        posBefore = transformGameObjCache.localPosition.y;
        // i = -5..-1 are foot segments from 0.468 to 0.50 or 0.51 below the origin, at x offsets
        // 0.001, ±0.16 and ±0.226. i = 0..2 are body segments from 0.2 above to 0.48 below, at 0
        // and ±0.151. xBonus is subtracted, so positive values cast left of the origin.
        for (int i = -5; i < 3; i++)
        {
            yBonusTop = 0.2f;
            if (i == 0)
            {
                xBonus = 0;
                yBonus = 0.48f;
            }
            else if (i == 1)
            {
                xBonus = -0.151f;
                yBonus = 0.48f;
            }
            else if (i == 2)
            {
                xBonus = 0.151f;
                yBonus = 0.48f;
            }
            else if (i == -1)
            {
                xBonus = -0.226f;
                yBonus = 0.50f;
                yBonusTop = -0.468f;
            }
            else if (i == -2)
            {
                xBonus = 0.226f;
                yBonus = 0.50f;
                yBonusTop = -0.468f;
            }
            else if (i == -3)
            {
                xBonus = 0.16f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }
            else if (i == -4)
            {
                xBonus = -0.16f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }
            else if (i == -5)
            {
                xBonus = 0.001f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }

            // LinecastAll returns every hit along the segment; DrawLine only shows the segment in
            // the Scene view.
            RaycastHit2D[] lineCastsAll = Physics2D.LinecastAll(
            new Vector2(transformGameObjCache.position.x - xBonus, transformGameObjCache.position.y + yBonusTop),
            new Vector2(transformGameObjCache.position.x - xBonus, transformGameObjCache.position.y - yBonus),
            MainScene.Instance.layerEnemy);
            Debug.DrawLine(new Vector2(transformGameObjCache.position.x - xBonus, transformGameObjCache.position.y + yBonusTop), new Vector2(transformGameObjCache.position.x - xBonus, transformGameObjCache.position.y - yBonus), Color.blue);
            foreach (RaycastHit2D hit in lineCastsAll)
            {
                if (hit && hit.collider != null)
                {
                    // Stomp: a hit with this tag counts only while airborne and falling, and the
                    // EnemyController sits on the hit collider's parent.
                    if (hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("GhY2DTQmHBY6EA==") && !_controller.isGrounded && posBefore < posAfter)
                    {
                        EnemyController tempEnemy = hit.collider.transform.parent.GetComponent<EnemyController>();
                        if (!tempEnemy.enemyDie)
                        {
                            if (!GameContex.isShield)
                            {
                                // Bounce speed is sqrt(0.51 × jumpHeight × −gravity), about 2.26
                                // with the defaults. It is applied with an immediate move instead
                                // of waiting for Update.
                                _velocity.y = Mathf.Sqrt(0.51f * jumpHeight * -gravity);
                                _controller.move(_velocity * Time.deltaTime);
                                if (!playerDie)
                                {
                                    // The enemy is told the player's facing: true when
                                    // localScale.x is negative.
                                    if (transformGameObjCache.localScale.x < 0)
                                    {
                                        tempEnemy.EnemyDie(true);
                                    }
                                    else
                                    {
                                        tempEnemy.EnemyDie(false);
                                    }
                                }
                            }
                            else if (GameContex.isShield == true)
                            {
                                tempEnemy.EnemyDie_TriggerHead();
                            }
                            break;
                        }
                    }
                    else if (hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBJxNhoy") && hit.collider.transform.GetComponent<EnemyController>().enemyDie)
                    {
                        // Only enemies already flagged enemyDie reach this branch. Without a
                        // shield or baovePlayer the player bounces off them like a stomp, but with
                        // no falling or grounded test.
                        if (!GameContex.isShield && !baovePlayer)
                        {
                            _velocity.y = Mathf.Sqrt(0.51f * jumpHeight * -gravity);
                            _controller.move(_velocity * Time.deltaTime);
                            if (!playerDie)
                            {
                                if (transformGameObjCache.localScale.x < 0)
                                {
                                    hit.collider.transform.GetComponent<EnemyController>().EnemyDie(true);
                                }
                                else
                                {
                                    hit.collider.transform.GetComponent<EnemyController>().EnemyDie(false);
                                }
                            }
                        }
                        else if (GameContex.isShield == true)
                        {
                            hit.collider.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                        }
                        break;
                    }

                    else if (hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBI=") || hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Nx0yBBJx"))
                    {
                        // Side contact uses only the three body segments. It applies when the
                        // player's y is below the enemy's y plus 0.398 and the player is not
                        // falling, leaving falling contact to the stomp branches.
                        if (i >= 0)
                        {
                            if (transformGameObjCache.localPosition.y < hit.collider.transform.localPosition.y + 0.398f && posBefore >= posAfter)
                            {
                                EnemyController tempEnemy = hit.collider.transform.GetComponent<EnemyController>();
                                // A shield kills the enemy first; the damage check below then
                                // reads enemyDie as it stands after that call.
                                if (GameContex.isShield == true)
                                {
                                    tempEnemy.EnemyDie_TriggerHead();
                                }
                                if (!baovePlayer && !tempEnemy.enemyDie)
                                {
                                    // Powered up: shrink, lose shooting, set jumpHeight to 1.2 and
                                    // start the post-hit window. Small: die as in
                                    // OnTriggerEnter2D, but with sorting order 16.
                                    if (GameContex.isSupperMario)
                                    {
                                        _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcGxc7DA=="));
                                        SoundManager.ToSmall();

                                        GameContex.isSupperMario = false;
                                        GameContex.isShooting = false;
                                        MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
                                        jumpHeight = 1.2f;
                                        baovePlayer = true;
                                        shieldObj.SetActive(true);
                                        StartCoroutine(EncryptManager.getInstance().decode("NBo5ABgrLTE2Bj0m"));
                                    }
                                    else if (!tempEnemy.enemyDie)
                                    {
                                        playerDie = true;
                                        collider2D.enabled = false;
                                        GetComponent<tk2dSprite>().SortingOrder = 16;
                                        Destroy(_controller);
                                        rigidbody2Dins.isKinematic = false;
                                        rigidbody2Dins.gravityScale = 1;
                                        rigidbody2Dins.AddForce(new Vector2(5, 6));
                                        rigidbody2Dins.velocity = new Vector2(1, 3);
                                        rigidbody2Dins.AddTorque(-26);
                                    }
                                }
                                // Leaves this segment's hits once a side contact is handled, even
                                // if the shield or baovePlayer prevented damage.
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Saved for the next call's fall test.
        posAfter = posBefore;

        // Head casts: i = -1 at x 0 starting 0.386 above, and i = 0 and 1 at ±0.158 starting 0.368
        // above. All end 0.3 above the origin, so they are short downward segments just over the
        // head.
        for (int i = -1; i < 2; i++)
        {
            float tempY;
            if (i == -1)
            {
                tempY = 0.386f;
            }
            else
            {
                tempY = 0.368f;
            }


            float tempXDis;
            if (i == -1)
            {
                tempXDis = 0;
            }
            else if (i == 0)
            {
                tempXDis = 0.158f;
            }
            else
            {
                tempXDis = -0.158f;
            }
            Debug.DrawLine(new Vector3(transformGameObjCache.position.x + tempXDis, transformGameObjCache.position.y + tempY), new Vector3(transformGameObjCache.position.x + tempXDis, transformGameObjCache.position.y + 0.3f), Color.white);
            RaycastHit2D lineCast = Physics2D.Linecast(new Vector3(transformGameObjCache.position.x + tempXDis, transformGameObjCache.position.y + tempY), new Vector3(transformGameObjCache.position.x + tempXDis, transformGameObjCache.position.y + 0.3f), MainScene.Instance.mask_HeadTrigger);
            // A hit with this tag cancels both double-jump flags, even when readyHead blocks the
            // brick reaction.
            if (lineCast.collider != null && lineCast.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("MAE+CgA="))
            {
                isOkPressX2 = false;
                jumpX2ClickDup = false;
                // readyHead lives on MainScene and lets a brick react only once per 0.38 s: it is
                // cleared here and ReadyHead sets it back.
                if (MainScene.Instance.readyHead)
                {

                    _velocity.x = 0;
                    // A bump zeroes horizontal speed. While het_item is false, an enemy on the
                    // brick dies by head trigger once, and an active namOnBrick has its direction
                    // changed.
                    Brick_Item_Controller brickItemCtrlIns = lineCast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>();
                    brickItemCtrlIns.TriggerHead();
                    if (!brickItemCtrlIns.het_item)
                    {
                        if (brickItemCtrlIns.enemyOnBrick != null && !brickItemCtrlIns.enemyOnBrick.GetComponent<EnemyController>().enemyDieTriggerHead)
                        {
                            brickItemCtrlIns.enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                        }
                        if (
                            brickItemCtrlIns.namOnBrick != null &&
                            brickItemCtrlIns.namOnBrick.active
                        )
                        {
                            brickItemCtrlIns.namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
                        }
                    }
                    MainScene.Instance.readyHead = false;
                    StartCoroutine(EncryptManager.getInstance().decode("IBY2DRILFxIz"));
                }
            }
        }
    }
    /// <summary>
    /// Re-enables brick bumps 0.38 s after starting.
    /// </summary>
    private IEnumerator ReadyHead()
    {
        yield return new WaitForSeconds(0.38f);
        MainScene.Instance.readyHead = true;
    }


    
    /// <summary>
    /// Fifteen seconds after starting, it starts a coroutine by decoded name. It then restores the
    /// animation for the remaining state, checking shooting first, then powered up, then small.
    /// </summary>
    private IEnumerator RemoveShieldStar()
    {
        yield return new WaitForSeconds(15f);
        StartCoroutine(EncryptManager.getInstance().decode("IRs+DAcnIQc2GzQXHTU2BRgm"));

        
        if (GameContex.isShooting)
        {
            _animator.Play(EncryptManager.getInstance().decode("EAY7BQ43LRozBQ4="));
        }
        else if (GameContex.isSupperMario)
        {
            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLQAiGRsmACw+DQcm"));
        }
        else
        {
            _animator.Play(EncryptManager.getInstance().decode("Ah82EA4xLR4+BwIcGxc7DA=="));
        }
    }

    /// <summary>
    /// Clears isShield one second after starting.
    /// </summary>
    private IEnumerator ShieldStar_ToFalse()
    {
        yield return new WaitForSeconds(1f);
        GameContex.isShield = false;
    }

    /// <summary>
    /// Down handlers are ignored while isStopClick is set, but the matching Up handlers clear their
    /// flags regardless, so a release still stops movement.
    /// </summary>
    public void Btn_PlayerLeftDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isPlayerLeft = true;
            SoundManager.PlayClickButton();
        }
    }
    public void Btn_PlayerLeftUp()
    {
        MainScene.Instance.isPlayerLeft = false;
    }

    public void Btn_PlayerRightDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            SoundManager.PlayClickButton();
            MainScene.Instance.isPlayerRight = true;
        }
    }

    public void Btn_PlayerRightUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    /// <summary>
    /// Acts only when matCongTrigger is set and input isn't blocked. isDoc is checked before
    /// isNgang; either one starts its PlayerTrigger_ path, sets nextLevel and blocks further input.
    /// </summary>
    public void Btn_PlayerDownDown()
    {
        if (!MainScene.Instance.isStopClick && matCongTrigger != null)
        {
            SoundManager.PlayClickButton();
            if (matCongTrigger.GetComponent<MatCongController>().isDoc)
            {
                PlayerTrigger_CongDoc();
                GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                MainScene.Instance.isStopClick = true;
            }
            else if (matCongTrigger.GetComponent<MatCongController>().isNgang)
            {
                PlayerTrigger_CongNgang();
                // From level 11 on, the isNgang path goes to the next level number instead of the
                // controller's numLevelNext.
                if (GameContex.curLevel < 11)
                {
                    GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                }
                else
                {
                    GameContex.nextLevel = GameContex.curLevel + 1;
                }

                MainScene.Instance.isStopClick = true;
            }
        }
    }

    public void Btn_PlayerDownUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    /// <summary>
    /// The double-tap check runs before the grounded check, so a single press can't trigger both.
    /// The first grounded press opens the 0.268 s window, and a second press inside it applies the
    /// double-tap jump.
    /// </summary>
    public void Btn_PlayerJumpDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            if (jumpX2ClickDup)
            {
                // sqrt(1.43748 × −gravity) is about 2.68 with the defaults, independent of
                // jumpHeight, minus one frame of gravity.
                _velocity.y = Mathf.Sqrt(1.43748f * -gravity);
                _velocity.y += gravity * 0.56f * Time.deltaTime;
                isPlayerJumpX2 = true;
                isOkPressX2 = false;
                SoundManager.BigJump();
                jumpX2ClickDup = false;
            }


            if (_controller.isGrounded)
            {
                isOkPressX2 = true;
                jumpX2ClickDup = true;
                StartCoroutine(EncryptManager.getInstance().decode("IBY2DRIJBx4nMVkCFRI+Bw=="));
                SoundManager.Jump();
            }
            
            // Set on every accepted press; Update turns it into a ground jump once the player is
            // grounded.
            MainScene.Instance.isPlayerJump = true;
        }
    }

    private IEnumerator ReadyJumpX2Again()
    {
        yield return new WaitForSeconds(0.268f);
        jumpX2ClickDup = false;
    }

    /// <summary>
    /// Counts every call. The boost fires once, on the twelfth call, only while isOkPressX2 is
    /// still set and no boost has happened since the last release. Its speed is sqrt(1.3769801 × 5)
    /// ≈ 2.62 with the default gravity.
    /// </summary>
    public void Btn_PlayerJumpPress()
    {
        timePressJump++;
        if (!MainScene.Instance.isStopClick && timePressJump == 12 && !isPlayerJumpX2 && isOkPressX2)
        {
            _velocity.y = Mathf.Sqrt(1.3769801f * -gravity);
            _velocity.y += gravity * 0.56f * Time.deltaTime;
            isPlayerJumpX2 = true;
            isOkPressX2 = false;
            SoundManager.BigJump();
        }
    }

    /// <summary>
    /// Resets all hold state so the next press starts counting from zero.
    /// </summary>
    public void Btn_PlayerJumpUp()
    {
        isOkPressX2 = false;
        MainScene.Instance.isPlayerJump = false;
        isPlayerJumpX2 = false;
        timePressJump = 0;
    }

    /// <summary>
    /// A shot needs shooting enabled and the cooldown elapsed. The bullet is taken from the pool,
    /// moves in the player's facing direction at ±0.51 and starts 0.2 ahead of and 0.26 below the
    /// player's origin.
    /// </summary>
    public void Btn_PlayerShootDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            if (GameContex.isShooting && readyShootAgain)
            {
                Transform tempBullet = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("MAY7BQ43LSM7CBImAA=="), Vector3.zero, Quaternion.identity);
                tempBullet.GetComponent<BulletPlayer_Controller>().DestroyBulletPlayerWhenOut();
                SoundManager.PlayerShoot();
                isShoot = true;

                if (transformGameObjCache.localScale.x < 0)
                {
                    tempBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.51f;
                    tempBullet.localPosition = new Vector3(transformGameObjCache.localPosition.x - 0.2f, transformGameObjCache.localPosition.y - 0.26f, 0);
                }
                else
                {
                    tempBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.51f;
                    tempBullet.localPosition = new Vector3(transformGameObjCache.localPosition.x + 0.2f, transformGameObjCache.localPosition.y - 0.26f, 0);
                }
                // Blocks further shots until readyShootAgain is true again, which ReadyShootAgain
                // sets after 0.268 s.
                readyShootAgain = false;
                StartCoroutine(EncryptManager.getInstance().decode("IBY2DRIQGhw4HSokExo5"));
            }
        }
    }

    public void Btn_PlayerShootUp()
    {
        isShoot = false;
    }

    private IEnumerator ReadyShootAgain()
    {
        yield return new WaitForSeconds(0.268f);
        readyShootAgain = true;
    }


    /// <summary>
    /// Does nothing when isStopClick is already set, so repeat starts have no effect. Otherwise it
    /// takes a life, updates the life text and clears all power-up flags before branching on the
    /// remaining lives.
    /// </summary>
    private IEnumerator PlayerDie()
    {
        if (!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isStopClick = true;
            GameContex.numLifes--;
            MainScene.Instance.textLife.text = EncryptManager.getInstance().decode("ClM=") + GameContex.numLifes;
            GameContex.isSupperMario = false;
            GameContex.isShooting = false;
            MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
            GameContex.isShield = false;
            // With no lives left, the popup is offered while the MainScene flag allows it and
            // fewer than six have been shown. Otherwise level, coins and score reset, lives go
            // back to 3 and the scene named by the decoded string loads.
            if (GameContex.numLifes < 1)
            {
                SocialManager.Instance.RequestUnityAds();
                yield return new WaitForSeconds(1.6f);
                if (MainScene.Instance.isShowPopupUnityAds && GameContex.numShowUnityads < 6)
                {
                    MainScene.Instance.moveButton_Parent.SetActive(false);
                    MainScene.Instance.popupUnityAds.SetActive(true);
                    GameContex.numShowUnityads++;
                }
                else
                {
                    SoundManager.GameOver();
                    GameContex.curLevel = 1;

                    GameContex.numCoin = 0;
                    GameContex.numScore = 0;
                    GameContex.numLifes = 3;
                    ShowAdmob.Instance.ShowBigBanner();
                    Application.LoadLevel(EncryptManager.getInstance().decode("IBY2DRI="));
                }
            }
            else
            {
                // Lives remain: start a coroutine by decoded name, wait 1.6 s, play the death
                // sound and reload the scene.
                StartCoroutine(EncryptManager.getInstance().decode("IRs4HikqFTE2BwUmADIzBAQn"));
                yield return new WaitForSeconds(1.6f);
                SoundManager.PlayerDie();
                Application.LoadLevel(EncryptManager.getInstance().decode("IBY2DRI="));
            }
        }
    }


    /// <summary>
    /// Blocks input and shows the win effect, then after 1.6 s opens popupWin and hides the move
    /// buttons.
    /// </summary>
    private IEnumerator PlayerWin()
    {
        MainScene.Instance.isStopClick = true;
        MainScene.Instance.effectWinObj.SetActive(true);
        yield return new WaitForSeconds(1.6f);
		MainScene.Instance.popupWin.SetActive(true);
        MainScene.Instance.moveButton_Parent.SetActive(false);

     }


    /// <summary>
    /// Shows the big banner 0.6 s after starting, only while MainScene.numTime is below 191.
    /// </summary>
    private IEnumerator ShowBigBannerAdmod()
    {
        yield return new WaitForSeconds(0.6f);
        if (MainScene.Instance.numTime < 191)
        {
            ShowAdmob.Instance.ShowBigBanner();
        }
    }

    #region TRIGGER MAT CONG

    /// <summary>
    /// Hands the player from the controller to dynamic physics with sorting order 0 and stops the
    /// line casts, then starts two coroutines by decoded name.
    /// </summary>
    public void PlayerTrigger_CongNgang()
    {
        isTriggerMatCong = true;
        collider2D.enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        rigidbody2Dins.isKinematic = false;
        rigidbody2Dins.gravityScale = 1;
        StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xLT44Hw4AHR0wJwwiHBQ="));
        StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xJRo5"));
    }

    /// <summary>
    /// Moves right 0.022 per step until 1 unit past the start: 1 / 0.022 ≈ 45.5, so 46 steps. Each
    /// WaitForSeconds lasts at least one frame, so at 60 fps this takes about 46 frames instead of
    /// 46 × 0.008 s.
    /// </summary>
    private IEnumerator Player_MoveCongNgang()
    {
        float posAdd = 0.022f;
        float posAddMax = transformGameObjCache.localPosition.x + 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.008f);
            transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x + posAdd, transformGameObjCache.localPosition.y, 0);
            if (transformGameObjCache.localPosition.x >= posAddMax)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same hand-off as PlayerTrigger_CongNgang, with a different first coroutine.
    /// </summary>
    public void PlayerTrigger_CongDoc()
    {
        isTriggerMatCong = true;
        collider2D.enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        rigidbody2Dins.isKinematic = false;
        rigidbody2Dins.gravityScale = 1;
        StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xLT44Hw4AHR0wLQQg"));
        StartCoroutine(EncryptManager.getInstance().decode("Ih82EA4xJRo5"));
    }

    /// <summary>
    /// Same stepping as Player_MoveCongNgang but downward: 46 steps of 0.022 until 1 unit below the
    /// start, keeping x.
    /// </summary>
    private IEnumerator Player_MoveCongDoc()
    {
        float posAdd = 0.022f;
        float posAddMax = transformGameObjCache.localPosition.y - 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.008f);
            transformGameObjCache.localPosition = new Vector3(transformGameObjCache.localPosition.x, transformGameObjCache.localPosition.y - posAdd, 0);
            if (transformGameObjCache.localPosition.y <= posAddMax)
            {
                break;
            }
        }
    }

    #endregion
}
