/*
 * Animates pooled coin and score-text pop-ups: each rises by a fixed step to a peak, falls back,
 * then despawns to its pool. Each move also starts a coroutine by decoded name; ChangeOrderLayer
 * raises sorting order to 5 after 0.06 s, and despawning lowers it again. Start caches the
 * transform, so it must run before either move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item_Coin_Controller : MonoBehaviour
{
	public TypeItem typeItem;
	
	public float posY_CoinMax, posY_ScoreTextMax;
	
	private Transform gameObj_trans;
	
	// Use this for initialization
	void Start()
	{
		gameObj_trans = gameObject.transform;
	}
	
	public void CoinInsStartMove()
	{
		this.StartCoroutine(EncryptManager.getInstance().decode("MRw+ByItAT44Hw4="));
	}
	
	public void TextScoreInsStartMove()
	{
		this.StartCoroutine(EncryptManager.getInstance().decode("JhYvHTggHQEyIAUwPxwhDA=="));
	}
	
	/// <summary>
	/// Rises 0.038 per tick, falls 0.01 per tick from posY_ScoreTextMax, and despawns at or below
	/// 0.056 under it; a peak of 0.4 despawns at 0.344.
	/// </summary>
	IEnumerator TextScoreInsMove()
	{
		float posAdd = 0.038f;
		
		this.StartCoroutine(EncryptManager.getInstance().decode("MRs2BwwmPQEzDBkPEwoyGw=="));
		
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0f);
			if (gameObj_trans.localPosition.y >= posY_ScoreTextMax) // 0.4
			{
				posAdd = -0.01f;
			}
			
			// Requiring posAdd below zero keeps a text that starts below the despawn height from
			// vanishing on the first tick.
			if (gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd < 0f)
			{
				gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 1;
				PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
				break;
			}
		}
	}
	
	/// <summary>
	/// Rises 0.08 per tick, falls 0.068, and despawns 0.66 below posY_CoinMax, at -0.26 for a peak
	/// of 0.4.
	/// </summary>
	IEnumerator CoinInsMove()
	{
		float posAdd = 0.08f;
		
		this.StartCoroutine(EncryptManager.getInstance().decode("MRs2BwwmPQEzDBkPEwoyGw=="));
		
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0f);
			if (gameObj_trans.localPosition.y >= posY_CoinMax) // 0.4
			{
				posAdd = -0.068f;
			}
			
			if (gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd < 0f)
			{
				gameObject.GetComponent<tk2dSprite>().SortingOrder = 2;
				PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
				break;
			}
		}
	}
	
	IEnumerator ChangeOrderLayer()
	{
		yield return new WaitForSeconds(0.06f);
		
		if (typeItem == TypeItem.coin) 
		{
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		} 
		else if (typeItem == TypeItem.text)
		{
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
