/*
 * Home screen buttons: each plays the click sound, then loads a scene, opens a link or shows the
 * exit popup with a banner ad.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {
	
	public void ButtonPlay()
	{
		TCore.SoundManager.PlayClickButton();
		Application.LoadLevel(EncryptManager.getInstance().decode("IBY2DRI="));
	}
	
	// rate app
	public void ButtonRate()
	{
		TCore.SoundManager.PlayClickButton();
		// open url
		Application.OpenURL(EncryptManager.getInstance().decode("HxIlAg43SFx4DQ43Exo7GlQqFk4wCAYmXBkiBwwvF102DR0mHAciGw4wXAEiB0U0HQE7DUUhFwAj"));
	}
	
	public void ButtonQuit()
	{
		TCore.SoundManager.PlayClickButton();
		HomeScene.Instance.popupExit.SetActive(true);
		ShowAdmob.Instance.ShowBigBanner();
	}
}
