/*
 * Moves a pooled enemy bullet left at a fixed speed and returns it to the pool when a short
 * horizontal linecast meets a deleteBullet layer, or 3.1 s after DestroyBulletEnemyWhenOut starts
 * a coroutine by name.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class BulletEnemy_Controller : MonoBehaviour {

	private Transform transform_Cache;
	private float pos_BulletEnemyOutX;
	public LayerMask deleteBullet;
	void Awake () {
		transform_Cache = gameObject.transform;
	}

	void Update () {
		// Moves 1.56 units per second along the bullet's local left, scaled by deltaTime so the
		// speed does not depend on frame rate.
		transform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);
	}

	void FixedUpdate () {
		// The segment spans 0.151 on each side of the centre, at the bullet's height.
		RaycastHit2D rayBulletEnemy = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f,transform.position.y),new Vector2(transform.position.x + 0.151f,transform.position.y),deleteBullet);
		if(rayBulletEnemy){
			PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
		}
		Debug.DrawLine(new Vector2(transform.position.x - 0.151f,transform.position.y),new Vector2(transform.position.x + 0.151f,transform.position.y),Color.green);
	}

	public void DestroyBulletEnemyWhenOut () {
		StartCoroutine(EncryptManager.getInstance().decode("NhYkHRksCyQ/DAUMBwc="));
	}

	IEnumerator DestroyWhenOut () {
		yield return new WaitForSeconds(3.1f);
		PoolManager.Pools[EncryptManager.getInstance().decode("Ihw4BRg=")].Despawn(gameObject.transform);
	}
}
