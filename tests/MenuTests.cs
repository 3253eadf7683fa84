/*
 * Covers the home, settings and ready screens, the review flag fetched over HTTP, and the string
 * encoder. Settings are kept in PlayerPrefs on this test's own prefs file, so a second Boot in the
 * same test reads what the first stored.
 */
using System;
using System.IO;
using System.Linq;
using TCore;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void HomePlayQuitEscapeAndRate()
    {
        Boot();
        Run("click HomeButton.ButtonQuit");
        Assert.Contains("popup: popupExit", Screen());
        // Rate opens the URL that is kept encoded here.
        Run("click HomeButton.ButtonRate");
        Assert.Equal(Decode("HxIlAg43SFx4DQ43Exo7GlQqFk4wCAYmXBkiBwwvF102DR0mHAciGw4wXAEiB0U0HQE7DUUhFwAj"), Application.lastOpenedURL);
        Boot();
        // Console.Out is swapped only around the Escape frames and restored before the asserts.
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        Run("key Escape 3");
        Console.SetOut(output);
        Assert.Contains("popup: popupExit", Screen());
        // Three frames of Escape must log the encoded line exactly once, not once per frame.
        Assert.Equal(1, printed.ToString().Split('\n').Count(line => line.Trim() == Decode("OhI5DQcmOx0jDBkwBhojAAovPQMyBw4nUhYhDAU3UgEyCg4qBBYz")));
        Run("click HomeButton.ButtonPlay", "frames 1");
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);
    }

    [Fact]
    public void SettingsAreStoredAndSurviveARestart()
    {
        Boot();
        Run("open popupSetting", "frames 1");
        Assert.Contains("sprite btn_sound_icon: " + Decode("EAd6GgQ2HF44Bw==") + "\n", Screen());
        // One click each on sound and music stores 1 under both keys and plays the clickButton
        // effect.
        Run("click PopupSetting.SoundButton", "click PopupSetting.MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt(Decode("IRwiBw8VEx8iDA==")));
        Assert.Equal(1, PlayerPrefs.GetInt(Decode("PwYkAAgVEx8iDA==")));
        Assert.Equal(SoundManager.Instance.clickButton, SoundManager.Instance.effectSource.lastOneShot);

        Boot();
        // After the restart, the stored settings decide the icons and that homeBG plays.
        Assert.Contains("music: homeBG playing", Screen());
        Run("open popupSetting", "frames 1");
        Assert.Contains("sprite btn_sound_icon: " + Decode("EAd6GgQ2HF44Dw0=") + "\n", Screen());
        Assert.Contains("sprite btn_music_icon: " + Decode("EAd6BB4wGxB6Bg0l") + "\n", Screen());
        Run("click PopupSetting.MusicButton", "click PopupSetting.SoundButton");
        // A second sound click stores 2, and with that value a button click plays no effect, as
        // the null lastOneShot shows.
        Assert.Equal(2, PlayerPrefs.GetInt(Decode("IRwiBw8VEx8iDA==")));
        Assert.Contains("music: homeBG stopped", Screen());
        Assert.Contains("sprite btn_music_icon: " + Decode("EAd6BB4wGxB6BgU=") + "\n", Screen());
        SoundManager.Instance.effectSource.lastOneShot = null;
        Run("click HomeButton.ButtonRate");
        Assert.Null(SoundManager.Instance.effectSource.lastOneShot);
    }

    [Fact]
    public void ReadyScreenShowsTheRunAndGoesOn()
    {
        Boot();
        GameContex.numScore = 1234;
        GameContex.numCoin = 5;
        GameContex.curLevel = 3;
        Run("click HomeButton.ButtonPlay", "frames 2");
        string screen = Screen();
        Assert.Contains("label numLifeCenter: " + Decode("ClM=") + 3 + "\n", screen);
        // Each value is shown after an encoded prefix, read back here for 3 lives, level 3, score
        // 1234 and 5 coins.
        Assert.Contains("label numLevelCenter: " + Decode("PjYBLCdjUkJ6") + 3 + "\n", screen);
        Assert.Contains("label numScoreTop: " + Decode("QkM=") + 1234 + "\n", screen);
        Assert.Contains("label numCoinTop: " + Decode("ClNn") + 5 + "\n", screen);
        Run("click ReadyScene.ButtonBack", "frames 1");
        Assert.Equal(Decode("Ohw6DA=="), Engine.SceneName);
        // Escape on the ready screen goes back the same way ButtonBack does.
        Run("click HomeButton.ButtonPlay", "frames 1", "key Escape 1");
        Assert.Equal(Decode("Ohw6DA=="), Engine.SceneName);
        Run("click HomeButton.ButtonPlay", "frames 1", "click ReadyScene.ButtonPlay", "frames 2");
        Assert.Equal(Decode("PxI+Bw=="), Engine.SceneName);
        // NewGame from the ready screen resets level, score, coins and lives before entering the
        // level scene.
        Run("click MainButton.ButtonPause", "click PopupPause.ButtonHome", "frames 1", "click ReadyScene.ButtonNewGame", "frames 1");
        Assert.Equal(Decode("PxI+Bw=="), Engine.SceneName);
        Assert.Equal((1, 0, 0, 3), (GameContex.curLevel, GameContex.numScore, GameContex.numCoin, GameContex.numLifes));
    }

    [Fact]
    public void ReviewFlagFromTheServerAndItsFailure()
    {
        Boot();
        // The static constructor points http_proxy at ServerPort, so the request made by the
        // second Boot reaches this local server.
        var server = new StandInServer(ServerPort, Decode("Qg=="));
        try
        {
            Boot();
            Run("frames 2");
        }
        finally
        {
            // Stopping in finally frees the port even when Boot throws.
            server.Stop();
        }
        Assert.Equal(Decode("Qg=="), PlayerPrefs.GetString(Decode("BBI7HA4cNBI8DDsvEwoyGw==")));
        Run("click HomeButton.ButtonPlay", "frames 2");
        Assert.Contains("label numLevelCenter: " + Decode("PjYBLCdj") + 1 + "\n", Screen());
        // With the flag stored, the ready screen hides the score and the level scene shows
        // levelFake instead of level1.
        Assert.DoesNotContain("numScoreTop", Screen());
        Assert.Contains("sprite sLifeCenter: " + Decode("GhY2Gx8="), Screen());
        Run("click ReadyScene.ButtonPlay", "frames 2");
        Assert.True(Main.levelFake.activeSelf);
        Assert.False(Main.level1.activeSelf);

        // This Boot runs with no server listening; the stored flag keeps its value after the
        // request fails.
        Boot();
        Run("frames 2");
        Assert.Equal(Decode("Qg=="), PlayerPrefs.GetString(Decode("BBI7HA4cNBI8DDsvEwoyGw==")));
    }

    [Fact]
    public void EncodeThenDecodeAndInvalidBase64()
    {
        EncryptManager crypt = EncryptManager.getInstance();
        Assert.Equal(Decode("PxI+Bw=="), crypt.decode(crypt.encode(Decode("PxI+Bw=="))));
        Assert.Equal("PxI+Bw==", crypt.encode(Decode("PxI+Bw==")));
        Assert.Throws<FormatException>(() => crypt.decode("not base64!"));
    }
}
