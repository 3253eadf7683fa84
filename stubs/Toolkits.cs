// Stand-ins for the 2D Toolkit (tk2d*), NGUI (UILabel, UISprite) and Easy Touch (ETCButton)
// plug-ins, written from their callers: they keep what the scripts set, for the start to show.
using UnityEngine;
using UnityEngine.Events;

public class tk2dSprite : MonoBehaviour
{
    public int SortingOrder;
    public string spriteName;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string playing;
    public void Play(string clip) { playing = clip; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public int SortingOrder;
}

public class tk2dButton : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

/// <summary>Pressing raises onDown, each frame held raises onPressed, releasing raises onUp.</summary>
public class ETCButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent(), onUp = new UnityEvent(), onPressed = new UnityEvent();
    bool held;

    public void Press() { held = true; onDown.Invoke(); }
    public void Release() { held = false; onUp.Invoke(); }
    void Update() { if (held) onPressed.Invoke(); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }
}
