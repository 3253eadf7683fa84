using UnityEngine;

namespace TCore
{
	/// <summary>
	/// The game's sounds, on one sound object that the home scene holds and that lives on across
	/// scene loads. Effects play once while the sound flag that PopupSetting stores is 1; the home
	/// music loops while the music flag is 1.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		public AudioSource musicSource;
		public AudioSource effectSource;

		public AudioClip homeBG;
		public AudioClip clickButton;
		public AudioClip keoCo;
		public AudioClip coin;
		public AudioClip brickBreak;
		public AudioClip notTriggerBrick;
		public AudioClip itemShow;
		public AudioClip enemyDie;
		public AudioClip enemyFlyDie;
		public AudioClip enemyShoot;
		public AudioClip sound1Up;
		public AudioClip toSupper;
		public AudioClip triggerItem;
		public AudioClip toSmall;
		public AudioClip bigJump;
		public AudioClip jump;
		public AudioClip playerShoot;
		public AudioClip gameOver;
		public AudioClip playerDie;

		private static SoundManager mInstance;

		public static SoundManager Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = FindObjectOfType<SoundManager>();
				}
				return mInstance;
			}
		}

		/// <summary>
		/// Keeps one copy across scene loads, as ShowAdmob does.
		/// </summary>
		void Awake()
		{
			if (mInstance && mInstance != this)
			{
				Destroy(gameObject);
				return;
			}
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}

		static void PlayEffect(AudioClip clip)
		{
			if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IRwiBw8VEx8iDA==")) == 1)
			{
				Instance.effectSource.PlayOneShot(clip);
			}
		}

		/// <summary>
		/// Plays the looping home music while the music flag is on, and stops it when off.
		/// </summary>
		public static void PlayHomeBG()
		{
			AudioSource music = Instance.musicSource;
			if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PwYkAAgVEx8iDA==")) == 1)
			{
				if (!music.isPlaying)
				{
					music.clip = Instance.homeBG;
					music.loop = true;
					music.Play();
				}
			}
			else
			{
				music.Stop();
			}
		}

		public static void Pause()
		{
			Instance.musicSource.Pause();
		}

		public static void PlayClickButton() { PlayEffect(Instance.clickButton); }
		public static void KeoCo() { PlayEffect(Instance.keoCo); }
		public static void Coin() { PlayEffect(Instance.coin); }
		public static void Brick_Break() { PlayEffect(Instance.brickBreak); }
		public static void Not_Trigger_Brick() { PlayEffect(Instance.notTriggerBrick); }
		public static void ItemShow() { PlayEffect(Instance.itemShow); }
		public static void EnemyDie() { PlayEffect(Instance.enemyDie); }
		public static void EnemyFly_Die() { PlayEffect(Instance.enemyFlyDie); }
		public static void EnemyShoot() { PlayEffect(Instance.enemyShoot); }
		public static void Sound1Up() { PlayEffect(Instance.sound1Up); }
		public static void ToSupper() { PlayEffect(Instance.toSupper); }
		public static void Trigger_Item() { PlayEffect(Instance.triggerItem); }
		public static void ToSmall() { PlayEffect(Instance.toSmall); }
		public static void BigJump() { PlayEffect(Instance.bigJump); }
		public static void Jump() { PlayEffect(Instance.jump); }
		public static void PlayerShoot() { PlayEffect(Instance.playerShoot); }
		public static void GameOver() { PlayEffect(Instance.gameOver); }
		public static void PlayerDie() { PlayEffect(Instance.playerDie); }
	}
}
