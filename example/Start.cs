using System;
using System.Linq;
using System.Reflection;
using System.Text;
using TCore;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: registers and loads the scenes, runs frames and passes on the
/// typed commands, as taps and keys, then prints the screen.
/// </summary>
public static class Start
{
    /// <summary>A fresh start at the home screen, with the stored preferences of that file, after
    /// its first frame, as Unity runs the scene's Start before the player sees or taps it.</summary>
    public static void Boot(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefsFile;
        Scenes.Register();
        Engine.LoadScene(Scenes.Decode("Ohw6DA=="));
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(words[1]));
                return "";
            case "key":
                var key = Enum.Parse<KeyCode>(words[1]);
                Engine.HoldKey(key, true);
                Frames(int.Parse(words[2]));
                Engine.HoldKey(key, false);
                return "";
            case "press":
            case "release":
            case "hold":
                ETCButton button = Button(words[1]);
                if (button == null || !button.gameObject.activeInHierarchy) return words[1] + " is not on the screen\n";
                if (words[0] == "release") { button.Release(); return ""; }
                button.Press();
                if (words[0] == "hold")
                {
                    Frames(int.Parse(words[2]));
                    if (button) button.Release();
                }
                return "";
            case "click":
                return Click(words[1]);
            case "open":
                GameObject hidden = Engine.SceneObjects().FirstOrDefault(go => go.name == words[1] && !go.activeSelf);
                if (hidden == null) return "no hidden " + words[1] + "\n";
                hidden.SetActive(true);
                return "";
            case "show":
                return Screen();
            default:
                return "commands: frames N, key NAME N, press B, release B, hold B N, click Type.Method, open NAME, show\n";
        }
    }

    static ETCButton Button(string field)
    {
        FieldInfo info = typeof(MainScene).GetField(field);
        return MainScene.Instance == null || info == null ? null : info.GetValue(MainScene.Instance) as ETCButton;
    }

    /// <summary>Calls a public method on the active object of that type, as a UI button calls its handler.</summary>
    static string Click(string target)
    {
        string[] parts = target.Split('.');
        foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy).ToArray())
        {
            MonoBehaviour script = go.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]);
            MethodInfo method = script?.GetType().GetMethod(parts[1]);
            if (method == null) continue;
            method.Invoke(script, method.GetParameters().Select(p => (object)null).ToArray());
            return "";
        }
        return "no active " + target + "\n";
    }

    /// <summary>The scene, labels, popups, sprites, player, sound and the last address opened.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("scene: " + Engine.SceneName + "\n");
        GameObject[] shown = Engine.SceneObjects().Where(go => go.activeInHierarchy).ToArray();
        foreach (GameObject go in shown)
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) screen.Append("label " + go.name + ": " + label.text + "\n");
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null) screen.Append("sprite " + go.name + ": " + sprite.spriteName + "\n");
            if (go.name.StartsWith("popup")) screen.Append("popup: " + go.name + "\n");
            PlayerController player = go.GetComponent<PlayerController>();
            if (player != null)
            {
                screen.Append("player: " + go.transform.position + " animation " + go.GetComponent<tk2dSpriteAnimator>().playing
                    + (player.playerDie ? " dead" : "") + (GameContex.isSupperMario ? " big" : "")
                    + (GameContex.isShooting ? " shooting" : "") + (GameContex.isShield ? " shield" : "") + "\n");
            }
        }
        SoundManager sound = SoundManager.Instance;
        if (sound != null)
        {
            AudioSource music = sound.musicSource;
            screen.Append("music: " + (music.clip == null ? "none" : music.clip.name) + (music.isPlaying ? " playing" : music.isPaused ? " paused" : " stopped") + "\n");
            screen.Append("sound: " + (sound.effectSource.lastOneShot == null ? "none" : sound.effectSource.lastOneShot.name) + "\n");
        }
        screen.Append("address opened: " + (Application.lastOpenedURL ?? "none") + "\n");
        return screen.ToString();
    }
}
