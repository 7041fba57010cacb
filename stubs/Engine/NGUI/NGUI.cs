// Stand-in for the NGUI package (global namespace): the widgets keep their values (text,
// sprite name, alpha, size), UIGrid lays out its children, NGUITools builds a UI root.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    /// <summary>Local corners (left, bottom, right, top) of the widget, centred on its pivot.</summary>
    public Vector4 drawingDimensions
    {
        get { return new Vector4(-width / 2f, -height / 2f, width / 2f, height / 2f); }
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public Vector2 clipOffset;
}

/// <summary>A click (the host calls OnClick, public for its steps, as NGUI's camera sends it) runs onClick while enabled.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;

    public void OnClick()
    {
        if (enabled && isEnabled)
            EventDelegate.Execute(onClick);
    }
}

/// <summary>A call of a target's method by name (its parameters set through parameters), or of a callback.</summary>
public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public object value;
    }

    readonly Callback callback;
    readonly MonoBehaviour target;
    readonly System.Reflection.MethodInfo method;

    public Parameter[] parameters { get; private set; }

    public EventDelegate(Callback call)
    {
        callback = call;
        parameters = new Parameter[0];
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        method = target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        parameters = System.Array.ConvertAll(method.GetParameters(), p => new Parameter());
    }

    public bool Execute()
    {
        if (callback != null)
            callback();
        else if (target != null)
            method.Invoke(target, System.Array.ConvertAll(parameters, p => p.value));
        else
            return false;
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var del in list.ToArray())
            del.Execute();
    }

    /// <summary>Replaces the list's delegates with the callback.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}

public class UISlider : MonoBehaviour
{
    public float value;

    public void Set(float value, bool notify)
    {
        this.value = Mathf.Clamp01(value);
    }
}

/// <summary>Lays the active children out in sibling order, one cell apart along x.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(index++ * cellWidth, 0f, 0f);
        }
    }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualWidth = 1280;
    public int manualHeight = 720;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public class UICamera : MonoBehaviour
{
    static List<UICamera> list = new List<UICamera>();

    public LayerMask eventReceiverMask = -1;

    public static UICamera first
    {
        get { return list.Count > 0 ? list[0] : null; }
    }

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public static class NGUITools
{
    /// <summary>A new UI root with its camera and a panel; returns the panel.</summary>
    public static UIPanel CreateUI(bool advanced3D)
    {
        var root = new GameObject("UI Root", typeof(UIRoot), typeof(UIPanel));
        var camera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        camera.GetComponent<Camera>().orthographic = true;
        camera.transform.SetParent(root.transform, false);
        return root.GetComponent<UIPanel>();
    }

    /// <summary>A copy of the prefab under the parent, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab, parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    /// <summary>Each child leaves the hierarchy at once and is destroyed at the end of the frame.</summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t)
        {
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void PlaySound(AudioClip clip)
    {
        if (clip != null)
            EngineLoop.Record("sound " + clip.name);
    }
}

/// <summary>Draws a Unity sprite; nothing is drawn, so its panel entry is nothing either.</summary>
public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;

    public void RemoveFromPanel()
    {
    }

    public void CreatePanel()
    {
    }
}

/// <summary>Plays a tween of its value from start to end over the duration, a factor per frame.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    float factor;
    float startTime;

    public void ResetToBeginning()
    {
        factor = 0f;
        startTime = Time.time + delay;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    /// <summary>The tween of that type on the object (added when missing), restarted from its current value.</summary>
    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        var tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = delay;
        return tween;
    }

    protected void Play()
    {
        ResetToBeginning();
        PlayForward();
    }

    void Update()
    {
        if (Time.time < startTime)
            return;
        factor = duration <= 0f ? 1f : Mathf.Clamp01(factor + Time.deltaTime / duration);
        OnUpdate(factor);
        if (factor >= 1f)
            enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }

    /// <summary>Tweens the object from where it is to pos over the duration.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = Begin<TweenPosition>(go, duration, 0f);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.Play();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tween = Begin<TweenScale>(go, duration, 0f);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.Play();
        return tween;
    }
}

/// <summary>Tweens the alpha of the object's widget.</summary>
public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.alpha = from + (to - from) * factor;
    }

    /// <summary>From the widget's alpha to alpha over the duration, after the delay.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
    {
        var tween = Begin<TweenAlpha>(go, duration, delay);
        var widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1f;
        tween.to = alpha;
        tween.Play();
        return tween;
    }
}

/// <summary>Stand-in for NGUI's scroll view: it holds its children; nothing scrolls.</summary>
public class UIScrollView : MonoBehaviour
{
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
