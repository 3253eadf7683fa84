using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a fresh preferences file, and drives it with the typed
/// commands. The server request goes to this machine only.
/// </summary>
public abstract class GameTest
{
    public const int ServerPort = 18081;
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    static GameTest()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ServerPort);
    }

    protected static string Decode(string text) { return EncryptManager.getInstance().decode(text); }

    /// <summary>A restart: static game state as at launch, then the home screen.</summary>
    protected void Boot()
    {
        GameContex.numLifes = 3;
        GameContex.numScore = GameContex.numCoin = GameContex.numShowUnityads = 0;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = GameContex.isBonusThenClickUnityAds = false;
        Start.Boot(prefsFile);
    }

    protected string Run(params string[] lines)
    {
        string printed = "";
        foreach (string line in lines) printed += Start.Run(line);
        return printed;
    }

    protected static string Screen() { return Start.Screen(); }

    /// <summary>From the home screen through the ready screen into the level.</summary>
    protected void Level(int level = 1)
    {
        Boot();
        GameContex.curLevel = level;
        Run("click HomeButton.ButtonPlay", "frames 2", "click ReadyScene.ButtonPlay", "frames 2");
    }

    protected static MainScene Main { get { return MainScene.Instance; } }
    protected static PlayerController Player { get { return UnityEngine.Object.FindObjectOfType<PlayerController>(); } }

    protected static void Place(Component c, float x, float y)
    {
        c.transform.localPosition = new Vector3(x, y, 0);
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static GameObject Named(string name) { return GameObject.Find(name); }
}
