/*
 * Marks a trigger zone; while the tagged player is inside, the zone hands itself to the player's
 * PlayerController and shows the down button. Start maps typeMatCong to the matching isNgang or
 * isDoc flag, and leaving clears the reference and hides the button.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour 
{
	public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang;
	public bool isDoc;

	void Start ()
	{
		if (typeMatCong == TypeMatCong.Ngang)
		{
			isNgang = true;
		}
		else if (typeMatCong == TypeMatCong.Doc)
		{
			isDoc = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode ("Ih82EA4x")))
		{
			col.GetComponent<PlayerController>().matCongTrigger = gameObject;
			 MainScene.Instance.btn_PlayerDown.gameObject.SetActive(true);
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode ("Ih82EA4x")))
		{
			col.GetComponent<PlayerController>().matCongTrigger = null;
			 MainScene.Instance.btn_PlayerDown.gameObject.SetActive(false);
		}
	}

}
