/*
 * Checks the HUD at level start, the countdown, movement and camera limits, pause, and the
 * interstitial ad cycle, reading the results from the printed screen, GameContex and MainScene
 * fields.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartShowsTheHudTheLevelAndTheShootButton()
    {
        Level(3);
        Assert.Contains("label textLife: " + Decode("ClM=") + 3 + "\n", Screen());
        Assert.Contains("label textScore: " + Decode("QkNnWVs=") + 0 + "\n", Screen());
        Assert.True(Main.level3.activeSelf);
        Assert.False(Main.btn_PlayerShoot.gameObject.activeSelf);
        Run("frames 61");
        Assert.Contains("label textTime: 199\n", Screen());

        // Level 20 shows the level4 layout; setting isShooting and then resetting is what brings
        // up the shoot button.
        Level(20);
        GameContex.isShooting = true;
        Run("click MainButton.Btn_Reset", "frames 2");
        Assert.True(Main.level4.activeSelf);
        Assert.True(Main.btn_PlayerShoot.gameObject.activeSelf);
    }

    [Fact]
    public void CountdownRunsOutAndCostsALifeThenTheGame()
    {
        Level();
        // With numTime at 1, the timer runs out within 70 frames and a life is lost.
        Main.numTime = 1;
        Run("frames 70");
        Assert.Equal(2, GameContex.numLifes);
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);

        Level(5);
        // Running out on the last life ends the game: lives go back to 3, level to 1 and score to
        // 0, here from level 5 and 700.
        GameContex.numLifes = 1;
        GameContex.numScore = 700;
        Main.numTime = 1;
        Run("frames 70");
        Assert.Equal((3, 1, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numScore));
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);
    }

    [Fact]
    public void KeysAndButtonsMoveThePlayerAndTheCamera()
    {
        Level();
        Run("key RightArrow 60");
        float x = Player.transform.position.x;
        Assert.True(x > -2.5f);
        Run("hold btn_PlayerRight 90");
        Assert.True(Player.transform.position.x > x + 1);
        // The camera follows the player's x to two decimals while moving right.
        Assert.Equal(Player.transform.position.x, Main.cameraObj.localPosition.x, 2);
        float camera = Main.cameraObj.localPosition.x;
        Run("hold btn_PlayerLeft 300");
        Assert.Equal(camera, Main.cameraObj.localPosition.x);
        // Walking left, the camera stays put and the player stops 3.9 behind it; for example, a
        // camera at 6 stops the player at 2.1.
        Assert.Equal(camera - 4 + 0.1f, Player.transform.position.x, 2);

        Run("hold btn_PlayerJump 1", "frames 33");
        float single = Player.transform.position.y;
        Assert.True(single > 1.5f);
        // The 120-frame waits separate the jumps; a second tap 12 frames in, or holding jump for
        // 34 frames, rises higher than the single jump.
        Run("frames 120", "hold btn_PlayerJump 1", "frames 12", "hold btn_PlayerJump 1", "frames 20");
        Assert.True(Player.transform.position.y > single + 0.05f);
        Run("frames 120", "hold btn_PlayerJump 34");
        Assert.True(Player.transform.position.y > single + 0.05f);
    }

    [Fact]
    public void PauseFreezesTheLevelAndItsButtonsLeaveIt()
    {
        Level(2);
        GameContex.numCoin = 4;
        Run("click MainButton.ButtonPause", "frames 120");
        Assert.Contains("label textTime: \n", Screen());
        Assert.Contains("label lNumLevels: " + Decode("PjYBLCdj") + 2 + "\n", Screen());
        Assert.Contains("popup: popupPause", Screen());
        // Resume restarts the countdown, which reads 199 after 70 frames; Escape then pauses again
        // with timeScale 0.
        Run("click PopupPause.ButtonResume", "frames 70");
        Assert.Contains("label textTime: 199\n", Screen());
        Run("key Escape 1");
        Assert.Equal(0, Time.timeScale);
        Run("click PopupPause.ButtonRestart", "frames 2");
        // Restart clears coins and score and sets timeScale back to 1.
        Assert.Equal((0, 0, 1f), (GameContex.numCoin, GameContex.numScore, Time.timeScale));
        Run("click MainButton.ButtonPause", "click PopupPause.ButtonNewGame", "frames 2");
        Assert.Equal(1, GameContex.curLevel);
        Run("click MainButton.ButtonPause", "click PopupPause.ButtonHome", "frames 2");
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);
    }

    [Fact]
    public void AnInterstitialLoadsAtStartShowsWithTimeFrozenAndTheNextLoads()
    {
        Boot();
        var ad = Field<InterstitialAd>(ShowAdmob.Instance, "interstitial");
        Assert.True(ad.IsLoaded());
        float scaleWhileOpen = -1;
        // The handler records timeScale at the moment the ad opens, which must be 0; after closing
        // it is 1 again.
        ad.OnAdOpening += (sender, args) => scaleWhileOpen = Time.timeScale;
        Run("click HomeButton.ButtonQuit");
        Assert.Equal(0, scaleWhileOpen);
        Assert.Equal(1, Time.timeScale);
        // After the ad is shown, a new InterstitialAd object replaces it and is already loaded.
        Assert.NotSame(ad, Field<InterstitialAd>(ShowAdmob.Instance, "interstitial"));
        Assert.True(Field<InterstitialAd>(ShowAdmob.Instance, "interstitial").IsLoaded());

        // Ad.offline is set only around Boot: the load at start fails, and the reload after Quit
        // succeeds.
        Ad.offline = true;
        Boot();
        Ad.offline = false;
        Assert.False(Field<InterstitialAd>(ShowAdmob.Instance, "interstitial").IsLoaded());
        Run("click HomeButton.ButtonQuit");
        Assert.True(Field<InterstitialAd>(ShowAdmob.Instance, "interstitial").IsLoaded());
    }
}
