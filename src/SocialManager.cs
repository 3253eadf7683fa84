using UnityEngine;

/// <summary>
/// Asks for a rewarded video when lives run low, and tells MainScene whether the extra-life popup
/// can be offered.
/// </summary>
public class SocialManager : MonoBehaviour
{
	private static SocialManager _instance;

	public static SocialManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SocialManager>();
			}
			return _instance;
		}
	}

	public void RequestUnityAds()
	{
		ShowAdmob.Instance.RequestRewardBasedVideo();
		MainScene.Instance.isShowPopupUnityAds = ShowAdmob.Instance.rewardBasedVideo.IsLoaded();
	}
}
