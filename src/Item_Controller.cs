/*
 * Start records a target 0.51 above the item's starting local y and starts a coroutine by decoded
 * name. Nam_MoveUp climbs 0.005 per tick, about 102 ticks, and stops at that target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item_Controller : MonoBehaviour
{
	private float posY_Idle;
	
	// Use this for initialization
	void Start()
	{
		posY_Idle = transform.localPosition.y + 0.51f;
		this.StartCoroutine(EncryptManager.getInstance().decode("PBI6NiYsBBYCGQ=="));
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.005f;
		
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0f);
			if (transform.localPosition.y >= posY_Idle)
			{
				break;
			}
		}
	}
}
