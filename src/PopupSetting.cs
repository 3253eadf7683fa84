/*
 * Keeps two on/off settings in PlayerPrefs and mirrors each one in the sprite of its button's
 * first child. Start paints both buttons from the stored values, and each toggle writes its key
 * first and then repaints from that key. A stored 1 counts as on; any other value counts as off,
 * including the 0 that GetInt returns for a key that was never written.
 */
using UnityEngine;
using TCore;

public class PopupSetting : MonoBehaviour
{
    public GameObject btn_sound;
    public GameObject btn_music;
    #region Unity

    void Start()
    {
        // On first run the key is missing, GetInt gives 0, and the else branch picks the sprite.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA==")) == 1)
        {
            // GetChild(0) requires each button to have a child carrying a UISprite.
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6GgQ2HF44Dw0=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6GgQ2HF44Bw==");
        }
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6BB4wGxB6Bg0l");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6BB4wGxB6BgU=");
        }
    }

    #endregion

    #region Event

    public void MusicButton()
    {
        int soundOn = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA=="));
        // The flip is 1 to 2, and anything else to 1, so a missing key (0) becomes 1 on the first
        // press.
        if (soundOn==1)   {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA=="), 2);
        }
        else {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA=="), 1);
        }
        SoundManager.PlayClickButton();
        // The key is read again rather than derived from soundOn, so the sprite always matches
        // what was just stored.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6BB4wGxB6Bg0l");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6BB4wGxB6BgU=");
        }
        // It is called only after the new value has been written.
        SoundManager.PlayHomeBG();
    }
    public void SoundButton()
    {
      
        int soundOn = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA=="));
        if (soundOn == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA=="), 1);
        }
        SoundManager.PlayClickButton();
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6GgQ2HF44Dw0=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("EAd6GgQ2HF44Bw==");
        }
        SoundManager.PlayHomeBG();
        // It logs the value read before the toggle, so a press that turns the setting from 1 to 2
        // logs 1.
        Debug.Log(EncryptManager.getInstance().decode("Gx0jOgQ2HBd3") + soundOn);
    }

    public void BackButton()
    {
        SoundManager.PlayClickButton();
        gameObject.SetActive(false);
    }
    public void MoreGameButton()
    {
    }

    public void ButtonInvFB()
    {
        SoundManager.PlayClickButton();
    }
    #endregion
}
