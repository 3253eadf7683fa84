/*
 * Runs one level of play: it picks which level object to show, keeps the score, coin and life
 * labels in step with the shared GameContex counters, and runs a level timer. Other scripts reach
 * it through the lazily found Instance and its public fields. Start snapshots coins and score,
 * clears isStopClick so input and the timer run, starts a coroutine by a decoded name and calls
 * SetLevel. When the ChangeTime countdown reaches zero it takes a life and either offers the ads
 * popup, whose close handler grants a life and reloads, or loads another scene.
 */
using UnityEngine;
using System.Collections;

public class MainScene : MonoBehaviour 
{
	// Camera
	public Transform cameraObj;
	public Transform postLeftCamera;
	public Transform postRightCamera;

	// Reference --- List
	public UILabel textScore;
	public UILabel textCoin;
	public UILabel textLife;
	public UILabel textTime;
	public UILabel textUnityAds;
	public int numTime;

	// reference
	private static MainScene _instance;
	public LayerMask mask_HeadTrigger;
	public LayerMask mask_DefaultMap;
	public LayerMask layerEnemy;
	public LayerMask layerPlayer;
	public bool readyHead = true;
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupUnityAds;
	/// <summary>
	/// Shared stop flag: while it is true ChangeTime does not count down, and both ButtonPause and
	/// the Escape check are ignored.
	/// </summary>
	public bool isStopClick = true;
	public GameObject moveButton_Parent;
	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public GameObject levelFake;

	/// <summary>
	/// Coin and score as they were when this level began, captured in Start.
	/// </summary>
	public int numCoinStartLV;
	public int numScoreStartLV;
	private int levelShow;

	public bool isPlayerLeft;
	public bool isPlayerRight;
	public bool isPlayerJump;
	public bool isPlayerShoot;
	public bool isShowPopupUnityAds;
	public GameObject Ins_Obj_Parent;
	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public GameObject s1Up;
	public GameObject textTopHideFake;

	public static MainScene Instance
	{
		get 
		{
			if ( _instance == null )
			{
				// Looked up once and cached; FindObjectOfType returns null if no MainScene exists,
				// and the lookup is then retried on the next access.
				_instance = FindObjectOfType<MainScene>();
			}
			
			return _instance;
		}
	}

	void Start()
	{
		textLife.text = EncryptManager.getInstance().decode ("ClM=") + GameContex.numLifes; 
		// Set by ClosePopupUnityAds before it reloads, so this branch runs on the reloaded level
		// and the flag is cleared just below.
		if (GameContex.isBonusThenClickUnityAds)
		{
			textLife.text = EncryptManager.getInstance().decode ("ClNn");
			StartCoroutine (EncryptManager.getInstance().decode ("IRs4HionFj8+Dw4XGhY5PAUqBgoWDRg=")); 
		}
		GameContex.isBonusThenClickUnityAds = false;
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// timeScale survives scene loads, so a pause left at 0 would otherwise freeze the new
		// level.
		Time.timeScale = 1;
		// A level starts in play: input and the countdown run from its first frame.
		isStopClick = false;
		ChangeScore ();
		ChangeCoin ();
		StartCoroutine (EncryptManager.getInstance().decode ("MRs2BwwmJho6DA=="));
		SetLevel ();
	}

	void SetLevel()
	{
		if (GameContex.isShooting)
		{
			btn_PlayerShoot.gameObject.SetActive (true);
		}
		if (GameContex.curLevel < 12)
		{
			levelShow = GameContex.curLevel;
		}
		else  
		{
			// Levels past 11 cycle through 4 to 11: level 12 shows (8 % 8) + 4 = 4, level 19 shows
			// 11, and level 20 shows 4 again.
			levelShow = (GameContex.curLevel - 4) % 8 + 4;
		}
		// show level
		if (PlayerPrefs.GetString(EncryptManager.getInstance().decode ("BBI7HA4cNBI8DDsvEwoyGw==")) == EncryptManager.getInstance().decode ("Qg=="))
		{
			levelFake.SetActive (true);
			textTopHideFake.SetActive (false);
		}
		else if (levelShow == 1)
		{
			level1.SetActive (true);
		}
		else if (levelShow == 2)
		{
			level2.SetActive (true);
		}
		else if (levelShow == 3)
		{
			level3.SetActive (true);
		}
		else if (levelShow == 4)
		{
			level4.SetActive (true);
		}
		else if (levelShow == 5)
		{
			level5.SetActive (true);
		}
		else if (levelShow == 6)
		{
			level6.SetActive (true);
		}
		else if (levelShow == 7)
		{
			level7.SetActive (true);
		}
		else if (levelShow == 8)
		{
			level8.SetActive (true);
		}
		else if (levelShow == 9)
		{
			level9.SetActive (true);
		}
		else if (levelShow == 10)
		{
			level10.SetActive (true);
		}
		else if (levelShow == 11)
		{
			level11.SetActive (true);
		}
	}

	void Update()
	{
		if (Input.GetKey (KeyCode.Escape) && ! isStopClick) 
		{
			TCore.SoundManager.Pause();
			popupPause.SetActive(true);
			moveButton_Parent.SetActive(false);
			Time.timeScale = 0;
		}
	}

	public void ClosePopupUnityAds()
	{
        this.popupUnityAds.SetActive(false);
		// The granted life is carried through GameContex, because the scene reload below recreates
		// this object.
		GameContex.numLifes++;
		GameContex.isBonusThenClickUnityAds = true;
		Application.LoadLevel(EncryptManager.getInstance().decode ("PxI+Bw=="));
	}

	IEnumerator ShowAddLifeThenUnityAds()
	{
		// WaitForSeconds runs in scaled time, so this waits 1.5 s of unpaused play before
		// relabeling lives with the real count and showing the 1-up effect under the label.
		yield return new WaitForSeconds (1.5f);
		textLife.text = EncryptManager.getInstance().decode ("ClM=") + GameContex.numLifes; 
		GameObject oneUp = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
		oneUp.transform.parent = textLife.transform;
		oneUp.transform.localPosition = Vector3.zero;
		StartCoroutine (Destroy_OneUp (oneUp));
	}

	public void InstanceTextScore (int numScoreAdd, Vector3 posIns)
	{
		// Takes the score label from a pool instead of instantiating it; the label floats up to
		// 1.6 above posIns, and the amount is then added to the total.
		Transform textScoreIns = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode ("Ihw4BRg=")].Spawn (EncryptManager.getInstance().decode ("JhYvHTggHQEyKxkqERg="), Vector3.zero, Quaternion.identity); 
		textScoreIns.GetComponent<tk2dTextMesh> ().text = EncryptManager.getInstance().decode (string.Empty)+ numScoreAdd;
		Item_Coin_Controller itemcontrollerCoin = textScoreIns.GetComponent<Item_Coin_Controller>();
		itemcontrollerCoin.posY_ScoreTextMax = posIns.y + 1.6f;
		itemcontrollerCoin.TextScoreInsStartMove ();
		textScoreIns.localPosition = posIns;
		ChangeScore (numScoreAdd);
	}
	public void ChangeScore (int scoreAdd = 0)
	{
		GameContex.numScore = GameContex.numScore + scoreAdd;
		// Picks a prefix by the score's digit count, one branch for each count from one to five
		// digits; from 100000 up, the prefix comes from decoding string.Empty.
		if (GameContex.numScore < 10)
		{
			textScore.text = EncryptManager.getInstance().decode ("QkNnWVs=")  + GameContex.numScore;
		}
		else if (GameContex.numScore < 100)
		{
			textScore.text = EncryptManager.getInstance().decode ("QkNnWQ==") + GameContex.numScore;
		}
		else if (GameContex.numScore < 1000)
		{
			textScore.text = EncryptManager.getInstance().decode ("QkNn") + GameContex.numScore;
		}
		else if (GameContex.numScore < 10000)
		{
			textScore.text = EncryptManager.getInstance().decode ("QkM=") + GameContex.numScore;
		}
		else if (GameContex.numScore < 100000)
		{
			textScore.text = EncryptManager.getInstance().decode ("Qg==") + GameContex.numScore;
		}
		else 
		{
			textScore.text = EncryptManager.getInstance().decode (string.Empty) + GameContex.numScore;
		}
	}

	public void ChangeCoin (int coinAdd = 0)
	{
		GameContex.numCoin = GameContex.numCoin + coinAdd;
		// Overwritten just below; the final label depends on whether the count is a single digit.
		textCoin.text = EncryptManager.getInstance().decode (string.Empty) + GameContex.numCoin;
		if (GameContex.numCoin < 10)
		{
			textCoin.text = EncryptManager.getInstance().decode ("ClNn") + GameContex.numCoin;
		}
		else 
		{
			textCoin.text = EncryptManager.getInstance().decode ("ClM=") + GameContex.numCoin;
		}
		// Only an exact total of 30 awards a life; the count then restarts at 0 and both labels
		// are rewritten.
		if (GameContex.numCoin == 30)
		{
			TCore.SoundManager.Sound1Up();
			GameObject oneUp = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
			oneUp.transform.parent = textCoin.transform;
			oneUp.transform.localPosition = Vector3.zero;
			StartCoroutine (Destroy_OneUp (oneUp));
			GameContex.numCoin = 0;

			GameContex.numLifes ++;
			textCoin.text = EncryptManager.getInstance().decode ("ClNn") + GameContex.numCoin;
			textLife.text = EncryptManager.getInstance().decode ("ClM=") + GameContex.numLifes; 
		}
	}

	IEnumerator Destroy_OneUp(GameObject obj)
	{
		yield return new WaitForSeconds (2.1f);
		Destroy (obj);
	}
	IEnumerator ChangeTime()
	{
		// The countdown restarts from 200 whenever this coroutine starts; because WaitForSeconds
		// uses scaled time, a timeScale of 0 also holds it.
		numTime = 200;
		while (true)
		{
			yield return new WaitForSeconds (1);
			if (! isStopClick)
			{
				numTime --;
			}
			textTime.text = EncryptManager.getInstance().decode (string.Empty) + numTime;
			if (numTime < 10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3(1.56f,1.56f);
			}
			// While numTime stays at 6, for example with isStopClick set, this request repeats
			// every second.
			if (numTime == 6 && GameContex.numLifes < 2)
			{
				SocialManager.Instance.RequestUnityAds();
			}
			if (numTime <= 0)
			{
				isStopClick = true;
				GameContex.numLifes --;
				textLife.text = EncryptManager.getInstance().decode ("ClM=") + GameContex.numLifes; 
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				btn_PlayerShoot.gameObject.SetActive (false);
				GameContex.isShield = false;

				// With no lives left, the ads popup is offered only while isShowPopupUnityAds is
				// set and numShowUnityads is below 6; otherwise progress resets to level 1 with 3
				// lives, 0 coins and 0 score.
				if (GameContex.numLifes < 1)
				{
					if (isShowPopupUnityAds && GameContex.numShowUnityads < 6)
					{
						moveButton_Parent.SetActive(false);
			            this.popupUnityAds.SetActive(true);
						GameContex.numShowUnityads ++; 

					}
					else 
					{
						GameContex.curLevel = 1;
						GameContex.numCoin = 0;
						GameContex.numScore = 0;
						GameContex.numLifes = 3;

						ShowAdmob.Instance.ShowBigBanner();
						Application.LoadLevel(EncryptManager.getInstance().decode ("IBY2DRI="));
					}
				}
				else
				{
					ShowAdmob.Instance.ShowBigBanner();
					Application.LoadLevel(EncryptManager.getInstance().decode ("IBY2DRI="));
				}
				// Ends the countdown for this level.
				break;
			}
		}
	}

	/// <summary>
	/// Lets other objects schedule a pooled piece's return without running the coroutine
	/// themselves; after 0.8 s it goes back to the same pool that InstanceTextScore uses.
	/// </summary>
	public void StartDespawnBrokenIns (Transform brokenDespawn)
	{
		StartCoroutine (DespawnBrokenIns (brokenDespawn));
	}
	IEnumerator DespawnBrokenIns(Transform brokenDespawn)
	{
		yield return new WaitForSeconds (0.8f);
		PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode ("Ihw4BRg=")].Despawn (brokenDespawn);
	}


}
