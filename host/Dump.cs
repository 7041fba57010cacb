// Prints the scene: each active GameObject by path, with the visible state of its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads what each component shows, by reflection, and prints the active scene tree one object per
/// line, then the engine's records and the server's received requests.
/// </summary>
static class Dump
{
    /// <summary>The members each component type shows, by type name (base types included).</summary>
    static readonly Dictionary<string, string[]> Shown = new Dictionary<string, string[]>
    {
        { "Text", new[] { "text" } },
        { "UILabel", new[] { "text" } },
        { "UIWidget", new[] { "alpha", "transform.localPosition" } },
        { "UISprite", new[] { "spriteName", "fillAmount" } },
        { "SBPGamePuzzleBoomBlockEffectCtrl", new[] { "blockType" } },
        { "SBPGamePuzzleEffectBaseCtrl", new[] { "transform.localPosition" } },
        { "SBPGameSpecialPangMissileEffectCtrl", new[] { "transform.localPosition" } },
        { "UIPanel", new[] { "depth" } },
        { "MainMenuGameItemList", new[] { "dist", "transform.localScale" } },
        { "PxUIFirstCharacterItem", new[] { "transform.localScale", "m_render" } },
        { "Canvas", new[] { "sortingOrder" } },
        { "Camera", new[] { "depth", "cullingMask", "orthographicSize" } },
        { "CameraController", new[] { "transform.position", "isLock", "prevPinch" } },
        { "UIButton", new[] { "isEnabled" } },
        { "UISlider", new[] { "value" } },
        { "UITexture", new[] { "mainTexture" } },
        { "SBRunMenuPanel", new[] { "selected" } },
        { "SBBaseUnitController", new[] { "transform.position", "_CurrentPathSide", "_NextPathSide", "_ElapsedPathLength", "_MoveSpeed" } },
        { "SBPetController", new[] { "transform.position", "transform.localEulerAngles", "currentStatusType", "vecCurrentFollowPosition" } },
        { "Rigidbody", new[] { "isKinematic", "velocity", "gameObject.layer" } },
        { "SlotSelector", new[] { "transform.position" } },
        { "GarySelector", new[] { "transform.position" } },
        { "SpriteRenderer", new[] { "color" } },
        { "AudioSource", new[] { "volume" } },
        { "ParticleSystem", new[] { "loop", "duration" } },
        { "SepiaTone", new[] { "enabled" } },
        { "Animator", new[] { "enabled", "state" } },
        { "Dropdown", new[] { "options" } },
        { "NexusWindow", new[] { "GroupType", "Layer", "gameObject.layer" } },
        { "Toggle", new[] { "isOn" } },
        { "RawImage", new[] { "texture" } },
        { "InputField", new[] { "text" } },
        { "NexusFacebook", new[] { "IsConnected", "UserInfo" } },
        { "NexusGameService", new[] { "IsConnecting", "IsConnected" } },
        { "NexusIAPManager", new[] { "IsReady" } },
        { "NexusPushNotification", new[] { "IsReady", "Token" } },
        { "NexusSinglePlay", new[] { "IsSinglePlayMode", "_syncRetryCnt", "_popDataCount", "_runDataCount" } },
        { "SBPGameDataDefine", new[] { "PopGameInfo" } },
        { "SBRunSystem", new[] { "game" } },
        { "NexusAssetBundleManager", new[] { "CurrentContext", "willDownloadDataList", "loadedDownloadDataList" } },
        { "NexusHomeServer", new[] { "CurrentServerAlias", "isProcessing", "LookupResponseData", "LoginResponseData" } },
    };

    /// <summary>
    /// Output order is the object tree first, then every EngineLoop record, then any requests the
    /// home server received.
    /// </summary>
    public static void Print()
    {
        // "F2" gives two decimals, so 1.5 prints as "1.50". Program sets the invariant culture, so
        // the decimal point is always '.'.
        Console.WriteLine("== scene at " + Time.time.ToString("F2") + " s ==");
        // Only the active scene's roots are walked. An inactive root hides its whole subtree.
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            Print(root.transform, "");
        foreach (var record in EngineLoop.Records)
            Console.WriteLine("recorded: " + record);
        // A run whose scene has no home server (Scenes.HomeServer is null) skips this part.
        if (Scenes.HomeServer != null)
        {
            foreach (var request in Scenes.HomeServer.Received)
                Console.WriteLine("server received: " + request);
        }
    }

    /// <summary>
    /// Depth-first walk. The path grows by "/" plus each name, so a root "Home" gives "/Home" and
    /// its child "World" gives "/Home/World".
    /// </summary>
    static void Print(Transform t, string parentPath)
    {
        // Returning here also stops the descent, so children of an inactive object are never
        // printed, whatever their own activeSelf says.
        if (!t.gameObject.activeSelf)
            return;
        string path = parentPath + "/" + t.name;
        // Components that State gives nothing for come back as null and are dropped. The rest keep
        // the order GetComponents returns.
        var states = t.GetComponents<Component>().Select(State).Where(s => s != null).ToList();
        // States follow the path, two spaces apart, for example "/Home/Main Camera
        // Camera(depth=..., ...)". A bare path means no listed type.
        Console.WriteLine(path + (states.Count > 0 ? "  " + string.Join("  ", states) : ""));
        // Enumerating a Transform yields its direct children in sibling order.
        foreach (Transform child in t)
            Print(child, path);
    }

    /// <summary>
    /// Walks from the component's own type up through every base type. For each type name found in
    /// Shown, it adds that type's members, so the most derived type's members come first. A member
    /// listed for two types in the chain is printed twice. The result is named after the concrete
    /// type, for example "UILabel(text=\"Play\")".
    /// </summary>
    static string State(Component c)
    {
        var parts = new List<string>();
        // The loop ends after System.Object, whose BaseType is null.
        for (var type = c.GetType(); type != null; type = type.BaseType)
        {
            string[] members;
            if (!Shown.TryGetValue(type.Name, out members))
                continue;
            foreach (var member in members)
                parts.Add(member + "=" + Describe(Read(c, member)));
        }
        // Null when no type in the chain is listed, which Print uses to skip the component.
        return parts.Count == 0 ? null : c.GetType().Name + "(" + string.Join(", ", parts) + ")";
    }

    /// <summary>A field or property, or a path of them ("transform.position").</summary>
    static object Read(object o, string member)
    {
        // Includes non-public instance members, so names like "_MoveSpeed" and "m_render" can be
        // read. Static members are not searched.
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        // Splits at the first dot only. "a.b.c" reads "a", then resolves "b.c" on that value by
        // recursing again.
        int dot = member.IndexOf('.');
        // dot > 0 leaves a name starting with '.' to the plain lookup below.
        if (dot > 0)
            return Read(Read(o, member.Substring(0, dot)), member.Substring(dot + 1));
        // A property wins over a field of the same name.
        var p = o.GetType().GetProperty(member, flags);
        if (p != null)
            return p.GetValue(o);
        // Null when the type has neither a property nor a field with that name.
        return o.GetType().GetField(member, flags)?.GetValue(o);
    }

    /// <summary>The value's public fields and properties, three levels deep.</summary>
    public static string Describe(object value, int depth = 3)
    {
        // Each case below is tested in order. A value matching an early case never reaches the
        // later ones.
        if (value == null)
            return "null";
        // Delegates print as a marker instead of having their Method and Target reflected over.
        if (value is Delegate)
            return "(callback)";
        // Strings are handled before the IEnumerable test, which would otherwise list them
        // character by character.
        if (value is string)
            return "\"" + value + "\"";
        // Engine objects are not walked into. The instance ID tells apart two objects that print
        // the same name.
        if (value is UnityEngine.Object)
            return value + " #" + ((UnityEngine.Object)value).GetInstanceID();
        // Numbers, enums and structs such as Vector3 print through their own ToString, at any
        // depth.
        if (value is ValueType)
            return value.ToString();
        // Depth only limits collections and plain objects, because the leaf cases above return
        // first. With the default of 3, an object shows its members, their members, and one more
        // level; objects below that print "{...}".
        if (depth == 0)
            return "{...}";
        // Each item is described one level deeper, so a list nested inside a list has 2 levels
        // left for its items.
        if (value is IEnumerable)
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(item => Describe(item, depth - 1))) + "]";
        // Only public instance fields are listed. Non-public state of a nested value is not shown.
        var fields = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Describe(f.GetValue(value), depth - 1));
        // Indexers are excluded, since GetValue without index arguments cannot read them.
        var properties = value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Describe(p.GetValue(value), depth - 1));
        // Fields come first, then properties, for example "{count=2, Name=\"a\"}".
        return "{" + string.Join(", ", fields.Concat(properties)) + "}";
    }
}
