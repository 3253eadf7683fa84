using UnityEngine;
using System.Collections;
public class CotCoControler : MonoBehaviour {
	private bool startMove;
	private bool triggerGround;
	public LayerMask layerGround;

	void Update () {
		if(startMove == true){
			RaycastHit2D rayCheckGround = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f,transform.position.y - 0.151f),new Vector2(transform.position.x + 0.151f,transform.position.y - 0.151f),layerGround);
			if(rayCheckGround){
				triggerGround = true;
				startMove = false;
			}
			Debug.DrawLine(new Vector2(transform.position.x - 0.151f,transform.position.y - 0.151f),new Vector2(transform.position.x + 0.151f,transform.position.y - 0.151f),Color.green);
		}
	}

	public void LaCo_MoveDown () {
		startMove = true;
		StartCoroutine(EncryptManager.getInstance().decode("PxwhDC8sBR0="));
	}

	IEnumerator MoveDown () {
		float posAdd = 0.01f;
		while(true){
			// A wait shorter than a frame resumes at most once per frame, so the fall speed
			// follows the frame rate.
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - posAdd,0);
			if(triggerGround == true){
				break;
			}
		}
	}
}
