// The scenes: each one short method that builds in code what Unity would load from the scene
// and prefab files, then hands control to the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Public static void methods with these names are steps rather than scenes, so SceneMethods
    /// leaves them out of Names, Load and ArgumentCount.
    /// </summary>
    static readonly string[] Steps = { "StartHomeServer", "StopHomeServer", "Spawn" };

    static IEnumerable<MethodInfo> SceneMethods()
    {
        // A scene is a public static void method not named in Steps, so Empty and the test scenes
        // qualify; the other public methods return values, and Make, Set and Activate aren't
        // public.
        return typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(void) && !Steps.Contains(m.Name));
    }

    public static IEnumerable<string> Names()
    {
        // Each parameter appends its name in angle brackets, so a method Foo(int count) would be
        // listed as "Foo <count>", and NativeTest as just "NativeTest".
        return SceneMethods().Select(m => m.Name + string.Concat(m.GetParameters().Select(p => " <" + p.Name + ">")));
    }

    /// <summary>Loads the scene; a scene with parameters takes them from the arguments that follow its name.</summary>
    public static bool Load(string name, params string[] arguments)
    {
        var method = SceneMethods().FirstOrDefault(m => m.Name == name);
        // An unknown name, or a step name, invokes nothing and returns false.
        if (method == null)
            return false;
        var parameters = method.GetParameters();
        // Argument i is converted to parameter i's type with the invariant culture, so "2.5" reads
        // the same on every locale; extra arguments are ignored and too few throw an index
        // exception.
        method.Invoke(null, parameters.Select((p, i) => Convert.ChangeType(arguments[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        return true;
    }

    public static int ArgumentCount(string name)
    {
        var method = SceneMethods().FirstOrDefault(m => m.Name == name);
        // An unknown name counts as taking no arguments.
        return method == null ? 0 : method.GetParameters().Length;
    }

    public static GameObject FindInactive(string name)
    {
        // Since FindAll puts active objects first, an active match wins over an inactive one; no
        // match gives null.
        return FindAll(name).FirstOrDefault();
    }

    /// <summary>The objects of that name, active ones first, in scene order.</summary>
    public static IEnumerable<GameObject> FindAll(string name)
    {
        // Passing true to GetComponentsInChildren includes inactive objects, and OrderBy is a
        // stable sort, so scene order holds within the active and the inactive group.
        return SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(root => root.GetComponentsInChildren<Transform>(true))
            .Select(t => t.gameObject).Where(go => go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).ToList();
    }

    /// <summary>A scene object, inactive until Activate, so its fields are set before Awake as Unity does.</summary>
    internal static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        // worldPositionStays is false, so the object keeps its default local transform under the
        // new parent; a null parent leaves it at the scene root.
        go.transform.SetParent(parent, false);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>Sets a serialized field, as the scene file would.</summary>
    internal static void Set(object target, string field, object value)
    {
        // A DeclaredOnly lookup sees only each class's own fields, so the loop climbs the base
        // types to reach a private field declared in a base class; the first class with that name
        // wins.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var f = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    static void Activate(params GameObject[] objects)
    {
        foreach (var go in objects)
            go.SetActive(true);
    }

    /// <summary>Nothing but what the steps call.</summary>
    public static void Empty()
    {
    }

    public static void EventSystemTest()
    {
        // The canvas stays inactive until the last line, so the handlers and the controller
        // switched on below don't run Awake until all their fields are set.
        var canvas = Make("Canvas");
        var texts = new Text[3];
        var handlerTypes = new[] { typeof(EventSystemTestHandler1), typeof(EventSystemTestHandler2), typeof(EventSystemTestHandler3) };
        for (int i = 0; i < 3; ++i)
        {
            var handler = Make("Handler" + (i + 1), canvas.transform, typeof(Text), handlerTypes[i]);
            handler.SetActive(true);
            texts[i] = handler.GetComponent<Text>();
            Set(handler.GetComponent(handlerTypes[i]), "textUI", texts[i]);
        }
        var controller = Make<EventSystemTestSceneController>("Controller", canvas.transform);
        Set(controller, "commentTexts", texts);
        controller.gameObject.SetActive(true);
        Activate(canvas);
    }

    public static void NativeTest()
    {
        Activate(Make<NativeTestSceneController>("Controller").gameObject);
    }

    public static void IOTest()
    {
        Activate(Make<IOTestSceneController>("Controller").gameObject);
    }

    public static void AdsTest()
    {
        var controller = Make<AdsTestSceneController>("Controller");
        Set(controller, "rewardedVideoId", "rewardedVideo");
        Activate(controller.gameObject);
    }
}
