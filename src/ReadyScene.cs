/*
 * Fills the pre-level screen's labels from the static GameContex values and routes its buttons to
 * scene loads. Start sets the life and level labels, then formats coins and score. ChangeWhenFake
 * runs after the level label is set, so it can overwrite that label. ChangeWhenFake also swaps
 * sprites and hides controls when a stored string matches a decoded value. Escape and the back
 * button load the same scene.
 */
using UnityEngine;
using TCore;
using System.Net.NetworkInformation;
public class ReadyScene : MonoBehaviour
{
    public UILabel numLifeCenter;
    public UILabel numLevelCenter;    
    public UILabel numLifeTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;

    public GameObject sLifeTop_ChanFake;
    public GameObject sLifeCenter_ChanFake;
    public GameObject btnNewGame;
    public GameObject panelTop;
    private static ReadyScene _instance;
    /// <summary>
    /// A lazy lookup that is cached after the first find. Unity reports a destroyed object as null,
    /// so the getter searches again after the old screen is gone.
    /// </summary>
    public static ReadyScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<ReadyScene>();
            }
            return _instance;
        }
    }

    #region Unity

    void Start()
    {
        numLifeCenter.text = EncryptManager.getInstance().decode("ClM=") + GameContex.numLifes;
        numLevelCenter.text = EncryptManager.getInstance().decode("PjYBLCdjUkJ6") + GameContex.curLevel;
        numLifeTop.text = EncryptManager.getInstance().decode("ClM=") + GameContex.numLifes;
        ChangeCoin();
        ChangeWhenFake();
        SetScore (GameContex.numScore);
        // The counter is reset each time this screen starts.
        GameContex.numShowUnityads = 0;
    }

    void ChangeWhenFake()
    {
          
        // Both operands are decoded strings, and the branch runs only on an exact string match.
        if(PlayerPrefs.GetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw=="))==EncryptManager.getInstance().decode("Qg==")){
         // This replaces the level label that Start set just before the call.
         numLevelCenter.text = EncryptManager.getInstance().decode("PjYBLCdj") + GameContex.curLevel;
         sLifeTop_ChanFake.GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("GhY2Gx8=");
         sLifeCenter_ChanFake.GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("GhY2Gx8=");
         btnNewGame.SetActive(false);
         panelTop.SetActive(false);
        }
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so the load is requested once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {  
            // This loads the same scene as ButtonBack.
            Application.LoadLevel (EncryptManager.getInstance().decode("Ohw6DA=="));
        }
    }

    #endregion

    #region Event

    public void ButtonPlay()
    {
        SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("PxI+Bw=="));
    }

    public void ButtonBack()
    {
        SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("Ohw6DA=="));
    }

    public void ButtonNewGame()
    {
        SoundManager.PlayClickButton();
        // It applies the same full reset as PopupPause.ButtonNewGame: 3 lives, level 1, next 2,
        // zero score and coins.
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

    #endregion

    /// <summary>
    /// Picks one of five decoded prefixes by the number of digits and adds the score. For example,
    /// 7 takes the first branch and 4321 takes the fourth. Values from 100000 up get no prefix.
    /// </summary>
    public void SetScore(int Score)
    {
        if (Score < 10)
        {
            // Negative scores also fall into this first branch.
            numScoreTop.text = EncryptManager.getInstance().decode("QkNnWVs=") + Score;
        }
        else if (Score < 100)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("QkNnWQ==") + Score;
        }
        else if (Score < 1000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("QkNn") + Score;
        }
        else if (Score < 10000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("QkM=") + Score;
        }
        else if (Score < 100000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("Qg==") + Score;
        }
        else
        {
            numScoreTop.text = "" + Score;
        }
    }

    public void ChangeCoin()
    {
        // Counts below 10 take the longer decoded prefix, and 10 or more take the shorter one.
        if (GameContex.numCoin < 10)
        {
            numCoinTop.text = EncryptManager.getInstance().decode("ClNn") + GameContex.numCoin;
        }
        else
        {
            numCoinTop.text = EncryptManager.getInstance().decode("ClM=") + GameContex.numCoin;
        }
    }
}
