/// <summary>
/// Static state that lives across scene loads until the app quits.
/// </summary>
public class GameContex
{
	public static int numLifes = 3;
	public static int numScore = 0;
	public static int numCoin = 0;
	
	public static int curLevel = 1;
	public static int nextLevel = 2;
	
	public static bool admobShowReadyScene = true; // de kiem tra show adm truoc khi load ready scene 
	
	/// <summary>
	/// Power-up flags; HomeScene.Start clears them whenever the home screen opens.
	/// </summary>
	public static bool isSupperMario = false;
	public static bool isShooting = false;
	public static bool isShield = false;
	public static bool isBonusThenClickUnityAds = false;
	
	public static int numShowUnityads = 0;
}
