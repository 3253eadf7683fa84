/*
 * Button handlers: reset plays a click and loads a scene by a decoded name; pause silences sound
 * and, if play is running, opens the pause popup and freezes time.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {

	public void Btn_Reset (tk2dButton button_)
	{
		TCore.SoundManager.PlayClickButton();
		Application.LoadLevel (EncryptManager.getInstance().decode("PxI+Bw=="));
	}

	public void ButtonPause()
	{
		TCore.SoundManager.Pause();
		if (! MainScene.Instance.isStopClick)
		{
			MainScene.Instance.popupPause.SetActive (true);
			MainScene.Instance.moveButton_Parent.SetActive(false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0;
		}
	}
}
