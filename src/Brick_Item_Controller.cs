/*
 * Reacts to a hit from below on a brick, choosing from typeBrickCoin and GameContex.isSupperMario
 * whether to pay out a coin, release a power-up, break the brick or only play a sound. Coins,
 * score text and broken pieces are spawned from a PoolManager pool and animated by
 * Item_Coin_Controller or Rigidbody2D, while power-ups are instantiated and parented under
 * MainScene.Instance.Ins_Obj_Parent. Start records the rest height and a peak 0.12 above it, which
 * BrickMove bounces between and every spawn uses as its Y. Follow-up work runs in coroutines
 * started by name; LockBrick sets het_item so that later hits do nothing, and DeleteBrick scatters
 * five pieces and deactivates the brick.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using TCore;
public class Brick_Item_Controller : MonoBehaviour {

	/// <summary>
	/// Selects the branch TriggerHead runs; a value matching none of the five handled cases makes a
	/// hit do nothing.
	/// </summary>
	public TypeBrickCoin typeBrickCoin; 

	/// <summary>
	/// Coins left in the brick; it drops by one per payout, and InstanceTextScore reads it to
	/// choose 200 or 50 points.
	/// </summary>
	public int numCoinInBrick; 
	/// <summary>
	/// Rest height set in Start; BrickMove snaps the brick back to it at the end of a bounce.
	/// </summary>
	private float posY_BrickStart;
	/// <summary>
	/// Peak of the bounce, 0.12 above rest, and the Y at which every coin, score text, power-up and
	/// piece is placed.
	/// </summary>
	private float posY_BrickMax ;
	private Transform trans_Brick_Cache;
	public GameObject brickSmartObj;
	public GameObject coinInBrickObj;
	public GameObject nam_PhongtoObj;
	public GameObject sao_Obj;
	public GameObject hoa_Obj;
	public GameObject textScoreAdd;

	public string brick_hoicham_zero;
	private int numScoreAdd;

	/// <summary>
	/// While true, TriggerHead returns at once; Awake clears it and LockBrick sets it.
	/// </summary>
	public bool het_item;
	public bool het_readyKid;

	public GameObject enemyOnBrick;
	public GameObject namOnBrick;
	public int typeLevel_ColorBrick;

	/// <summary>
	/// Caches the transform before Start reads it, and makes each newly loaded brick accept hits.
	/// </summary>
	void Awake () {
		het_item = false;
		trans_Brick_Cache = gameObject.transform;
	}

	// Use this for initialization
	void Start () {
		// Uses local Y, so the bounce is relative to the parent; for example, a rest of 2.0 gives
		// a peak of 2.12.
		posY_BrickStart = trans_Brick_Cache.localPosition.y;
		posY_BrickMax = posY_BrickStart + 0.120f;
	}

	/// <summary>
	/// Entry point for a hit from below.
	/// </summary>
	public void TriggerHead(){
		if(het_item == false){
			if(typeBrickCoin == TypeBrickCoin.coin_in_brick){
				// A coin brick pays out only when isSupperMario is set; otherwise the hit only
				// plays a sound and starts a coroutine.
				if(GameContex.isSupperMario == true){
					if(numCoinInBrick > 0){
						SoundManager.Coin();
						InstanceCoin();
						InstanceTextScore();
						StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
						// The payout that takes the last coin (count 1 before the decrement)
						// switches the sprite to brick_hoicham_zero and starts a second coroutine.
						if(numCoinInBrick == 1){
							gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
							StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
						}
						numCoinInBrick -=1;
					}
					else{
						InstanceTextScore();
						SoundManager.Brick_Break();
						StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
						StartCoroutine(EncryptManager.getInstance().decode("NhY7DB8mMAE+CgA="));
					}
				}
				else{
					SoundManager.Not_Trigger_Brick();
					StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
				}
			}
			else if(typeBrickCoin == TypeBrickCoin.brick_hoicham_coin){
				InstanceCoin();
				InstanceTextScore();
				StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
				SoundManager.Coin();
				if(numCoinInBrick == 1){
					gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
					StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
				}
				numCoinInBrick -=1;
			}

			else if(typeBrickCoin == TypeBrickCoin.brick_nam){
                SoundManager.ItemShow();
				Instance_Nam_Phongto();
				StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
				gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
				StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
			}
			else if(typeBrickCoin == TypeBrickCoin.brick_hoa){
				SoundManager.ItemShow();
				if(GameContex.isSupperMario == true){
					Instance_Hoa();
					StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
					gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
					StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
				}
				else{
					Instance_Nam_Phongto();
					StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
					gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
					StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
				}
			}
			else if(typeBrickCoin == TypeBrickCoin.brick_sao){
				SoundManager.ItemShow();
				Instance_Sao();
				StartCoroutine(EncryptManager.getInstance().decode("MAE+CgAOHQUy"));
				gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
				StartCoroutine(EncryptManager.getInstance().decode("Phw0AikxGxA8"));
			}
		}
	}

	/// <summary>
	/// After 0.18 s, blocks every further TriggerHead call.
	/// </summary>
	IEnumerator LockBrick () {
		yield return new WaitForSeconds(0.18f);
		het_item = true;
	}

	/// <summary>
	/// Moves up 0.02 per tick, about every 0.01 s, until at or above the peak, then down 0.036 per
	/// tick; once at or below rest on the way down, it snaps to rest and stops. For example, from a
	/// rest of 2.0 it climbs to at least 2.12, then drops until it is at or below 2.0. Z is forced
	/// to 0 on each step.
	/// </summary>
	IEnumerator BrickMove () {
		float posAdd = 0.02f;
		while(true){
			yield return new WaitForSeconds(0.01f);
			trans_Brick_Cache.localPosition = new Vector3(trans_Brick_Cache.localPosition.x,trans_Brick_Cache.localPosition.y + posAdd,0);
			if(trans_Brick_Cache.localPosition.y >= posY_BrickMax){
				posAdd = - 0.036f;
			}
			// The posAdd < 0 test limits the stop to the falling phase.
			if(trans_Brick_Cache.localPosition.y <= posY_BrickStart && posAdd < 0){
				trans_Brick_Cache.localPosition = new Vector3(trans_Brick_Cache.localPosition.x,posY_BrickStart,0);
				break;
			}	
		}
	}

	/// <summary>
	/// Spawns a pooled coin, gives it a peak 1.6 above the brick's local Y and starts its motion,
	/// then places it and adds one coin through MainScene.
	/// </summary>
	void InstanceCoin () {
		Transform trans_Ins = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("MRw+Bw=="),Vector3.zero,Quaternion.identity);
		Item_Coin_Controller item_Coin_Controller = trans_Ins.GetComponent<Item_Coin_Controller>();
		item_Coin_Controller.posY_CoinMax = gameObject.transform.localPosition.y + 1.60f;
		item_Coin_Controller.CoinInsStartMove();
		// X is the brick's local x plus its parent's local x, so the brick must have a parent; the
		// item starts at the bounce peak.
		trans_Ins.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);

		MainScene.Instance.ChangeCoin(1);
	}

	/// <summary>
	/// With no parent yet, localPosition equals world position, and setting parent afterwards keeps
	/// that world position, so the power-up appears above the brick inside Ins_Obj_Parent.
	/// </summary>
	void Instance_Nam_Phongto () {
		GameObject obj_Ins = (GameObject)Instantiate(nam_PhongtoObj,Vector3.zero,Quaternion.identity);
		Transform trans_Ins = obj_Ins.transform;
		trans_Ins.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);
		trans_Ins.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	void Instance_Hoa () {
		GameObject obj_Ins = (GameObject)Instantiate(hoa_Obj,Vector3.zero,Quaternion.identity);
		Transform trans_Ins = obj_Ins.transform;
		trans_Ins.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);
		trans_Ins.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	void Instance_Sao () {
		GameObject obj_Ins = (GameObject)Instantiate(sao_Obj,Vector3.zero,Quaternion.identity);
		Transform trans_Ins = obj_Ins.transform;
		trans_Ins.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);
		trans_Ins.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	/// <summary>
	/// Awards 200 while coins remain and 50 otherwise, then spawns pooled score text that rises to
	/// 1.2 above the brick and shows that number.
	/// </summary>
	void InstanceTextScore () {
		if(numCoinInBrick > 0){
			numScoreAdd = 200;
		}
		else{
			numScoreAdd = 50;
		}
		MainScene.Instance.ChangeScore(numScoreAdd);
		Transform trans_Ins = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("JhYvHTggHQEyKxkqERg="),Vector3.zero,Quaternion.identity);
		Item_Coin_Controller item_Coin_Controller = trans_Ins.GetComponent<Item_Coin_Controller>();
		item_Coin_Controller.posY_ScoreTextMax = gameObject.transform.localPosition.y + 1.2f;
		item_Coin_Controller.TextScoreInsStartMove();
		trans_Ins.gameObject.GetComponent<tk2dTextMesh>().text = EncryptManager.getInstance().decode("") + numScoreAdd;
		trans_Ins.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);
	}

	/// <summary>
	/// Reused for every piece; only typeLevel_ColorBrick values 1, 2 and 3 select a piece prefab.
	/// </summary>
	Transform brickBrokenIns;
	/// <summary>
	/// After 0.038 s, spawns five pieces (i from 1 to 5) at the brick's spot, launches each and
	/// hands it to MainScene for despawn, then hides the brick.
	/// </summary>
	IEnumerator DeleteBrick () {

		yield return new WaitForSeconds(0.038f);
		for (int i = 1; i < 6; i++) {
			if(typeLevel_ColorBrick == 1){
				brickBrokenIns = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("EAE4Ag4tLRElAAgoAQ=="),Vector3.zero,Quaternion.identity);
			}
			else if(typeLevel_ColorBrick == 2){
				brickBrokenIns = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("EAE4Ag4tLRElAAgoASw7H1k="),Vector3.zero,Quaternion.identity);
			}
			else if(typeLevel_ColorBrick == 3){
				brickBrokenIns = PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Spawn(EncryptManager.getInstance().decode("EAE4Ag4tLRElAAgoASw7H1g="),Vector3.zero,Quaternion.identity);
			}
			brickBrokenIns.localPosition = new Vector3(trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x,posY_BrickMax,0);
			brickBrokenIns.GetComponent<Rigidbody2D>().AddForce (new Vector2(2f,5f));
			// The int overloads of Random.Range exclude the maximum, so x velocity is -1 or 0 and
			// y velocity is 2, 3 or 4.
			brickBrokenIns.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-1,1),UnityEngine.Random.Range(2,5));
			brickBrokenIns.GetComponent<Rigidbody2D>().AddTorque (28f);
			MainScene.Instance.StartDespawnBrokenIns(brickBrokenIns);
		}
		// The brick is deactivated only after all five pieces have been launched.
		gameObject.SetActive(false);
	}
}
