/*
 * Handles the pause popup's buttons, each of which first writes the shared static GameContex
 * state. Resume hands input back to MainScene and restarts game time. Restart, new game and home
 * clear the power-up flags and then load a scene; they differ in how much progress they keep.
 */
using UnityEngine;
using TCore;
using System.Net.NetworkInformation;
public class PopupPause : MonoBehaviour
{
    public UILabel lNumLevels;
    #region Unity

    void Start()
    {
        lNumLevels.text = EncryptManager.getInstance().decode("PjYBLCdj") + GameContex.curLevel;
    }

    #endregion

    #region Event

    public void ButtonResume()
    {
        MainScene.Instance.isStopClick = false;
        MainScene.Instance.moveButton_Parent.SetActive(true); //bat touch
        SoundManager.PlayClickButton();
        gameObject.SetActive(false);
        // A timeScale of 1 lets scaled game time run again.
        Time.timeScale = 1f;
    }

    public void ButtonRestart()
    {
        SoundManager.PlayClickButton();
        // Coins and score go back to the values MainScene stored at level start, while lives and
        // level are kept, so the same level is replayed.
        GameContex.numCoin = MainScene.Instance.numCoinStartLV;
        GameContex.numScore = MainScene.Instance.numScoreStartLV;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("PxI+Bw=="));
    }

    public void ButtonNewGame()
    {
        SoundManager.PlayClickButton();
        // Full reset to 3 lives, level 1 with level 2 next, and zero score and coins.
        GameContex.numLifes = 3;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.numScore = 0;
        GameContex.numCoin = 0;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("PxI+Bw=="));
    }

    public void ButtonHome()
    {
        SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        // Only the power-up flags are cleared; lives, level, score and coins carry over.
        Application.LoadLevel(EncryptManager.getInstance().decode("IBY2DRI="));
    }

    #endregion
}
