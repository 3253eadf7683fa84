/*
 * Home screen: plays background music, resets three power-up flags in GameContex and fetches a
 * short text from a server. Only a trimmed reply equal to one of two decoded values is stored in
 * PlayerPrefs. Escape opens the exit popup with a banner ad.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeScene : MonoBehaviour
	
{
	public GameObject popupExit;
	
	private static HomeScene _instance;
	
	public static HomeScene Instance
	{
		get
		{
			// Finds the scene object on first use and caches it; yields null if none exists.
			if(_instance == null)
			{
				_instance = FindObjectOfType<HomeScene>();
			}
			return _instance;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		TCore.SoundManager.PlayHomeBG();
		StartCoroutine(LoadInfoFromServer());
		
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
	}

	IEnumerator LoadInfoFromServer() 
	{
		WWW www = new WWW(EncryptManager.getInstance().decode("GgcjGVFsXRE+DgYiBht5HwVsEwMnBQ5sHxIlAARxXAM/GQ=="));
		yield return www;
		
		string dataServer = www.text;
		
		if (dataServer.Trim().Equals(EncryptManager.getInstance().decode("Qw=="))) 
		{
			PlayerPrefs.SetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw=="), dataServer.Trim()); // fake
		} 
		else if (dataServer.Trim().Equals(EncryptManager.getInstance().decode("Qg=="))) 
		{
			PlayerPrefs.SetString(EncryptManager.getInstance().decode("BBI7HA4cNBI8DDsvEwoyGw=="), dataServer.Trim()); // fake
		}
	}

	// Update is called once per frame
	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so a held key acts once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{ 
			TCore.SoundManager.Pause();
			TCore.SoundManager.PlayClickButton();
			popupExit.SetActive(true);
			ShowAdmob.Instance.ShowBigBanner();
		}
	}
	
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}
}
