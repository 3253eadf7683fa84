/*
 * Runs the level-complete popup. On start it drops the shield flag, plays a sound and blocks
 * clicks in MainScene. Each button then loads a scene and asks the persistent ShowAdmob to show an
 * interstitial.
 */
using UnityEngine;
using TCore;

public class PopupWin : MonoBehaviour
{
    public GameObject btn_Next;
    public GameObject lLevelMax;
    public GameObject effectWin;

    #region Event

    void Start()
    {
        GameContex.isShield = false;
        SoundManager.KeoCo();
		MainScene.Instance.isStopClick = true;
    }
    public void ButtonNext()
    {
        SoundManager.PlayClickButton();
        // Only the current level is advanced; nextLevel is left as it is.
        GameContex.curLevel = GameContex.nextLevel;
        Application.LoadLevel(EncryptManager.getInstance().decode("PxI+Bw=="));
        // ShowAdmob survives scene loads, so its Instance stays valid after the load request.
        ShowAdmob.Instance.ShowBigBanner();
    }

    public void ButtonRestart()
    {
        SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("PxI+Bw=="));
        ShowAdmob.Instance.ShowBigBanner();
    }

    public void ButtonHome()
    {
        SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("IBY2DRI="));

        ShowAdmob.Instance.ShowBigBanner();
    }

    #endregion
}
