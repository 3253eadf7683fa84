/*
 * Raises and lowers an enemy between its starting height and 1.011 above, using coroutines started
 * by decoded name. Start draws 0.1 to 1.5 and begins the first rise, after a random 0.1 to 3.5 s
 * delay, only when the draw is at most 1.0; otherwise this code never moves it. Touching a tagged
 * collider hides it, and EnemyHoa_Die shows a 300 score before hiding it.
 */
using UnityEngine;
using System.Collections;

public class EnemyHoaController : MonoBehaviour
{
	private bool isStopRun;
	
	private float posDown;
	private float posUp;
	
	/// <summary>
	/// Exclusive bound of the draw; with 16, ten of the fifteen values (1 to 10) let the enemy
	/// start moving.
	/// </summary>
	public int numRandomRunMax = 16;
	
	// Use this for initialization
	void Start()
	{
		posDown = transform.localPosition.y;
		posUp = posDown + 1.011f;
		
		int random = UnityEngine.Random.Range(1, numRandomRunMax);
		float numRandom = random / 10f;
		
		int timeStartMove = UnityEngine.Random.Range(1, 36);
		float timeStart = timeStartMove / 10f;
		
		if (numRandom <= 1)
		{
			this.StartCoroutine(Start_MoveUp_First(timeStart));
		} 
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("NhYkHRksCzwiHQ==")))
		{
			gameObject.SetActive(false);
		}
	}
	
	IEnumerator Start_MoveUp_First(float time)
	{
		yield return new WaitForSeconds(time);
		
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIcPxwhDD4z"));
	}
	
	IEnumerator Start_MoveUp()
	{
		yield return new WaitForSeconds(2.68f);
		
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIcPxwhDD4z"));
	}
	
	IEnumerator Enemy_MoveUp()
	{
		// 0.008 per 0.01 s tick, so a full rise of 1.011 takes 127 ticks.
		float posAdd = 0.008f;
		
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0f);
			if (transform.localPosition.y >= posUp)
			{
				this.StartCoroutine(EncryptManager.getInstance().decode("IQc2Gx8cPxwhDC8sBR0="));
				break;
			}
		}
	}
	
	IEnumerator Start_MoveDown()
	{
		yield return new WaitForSeconds(2);
		
		this.StartCoroutine(EncryptManager.getInstance().decode("Nx0yBBIcPxwhDC8sBR0="));
	}
	
	IEnumerator Enemy_MoveDown()
	{
		float posAdd = 0.008f;
		
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0f);
			if (transform.localPosition.y <= posDown)
			{
				this.StartCoroutine(EncryptManager.getInstance().decode("IQc2Gx8cPxwhDD4z"));
				break;
			}
		}
	}
	
	public void EnemyHoa_Die()
	{
		MainScene.Instance.InstanceTextScore(300, transform.position);
		gameObject.SetActive(false);
	}
}
