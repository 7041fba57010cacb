// The start: does Unity's part. Builds the named scene in code, runs its frames, applies the
// steps and prints the scene.
//   dotnet run --project host -- <Scene> [step ...]
// Steps: call <object> <Method> [args] | call <Class>.<Method> [args] | call <Class>.Instance.<Method> [args]
//        set <object|Class.Instance> <field> <value> | key <KeyCode> | wait <seconds> | print
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

static class Program
{
    public const float FrameTime = 1f / 30f;

    static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length == 0)
        {
            Console.WriteLine("usage: host <Scene> [step ...]; scenes: " + string.Join(", ", Scenes.Names()));
            return 2;
        }
        if (!Scenes.Load(args[0]))
        {
            Console.WriteLine("unknown scene " + args[0] + "; scenes: " + string.Join(", ", Scenes.Names()));
            return 2;
        }
        EngineLoop.Frame(FrameTime);

        var steps = new Queue<string>(args.Skip(1));
        while (steps.Count > 0)
        {
            string step = steps.Dequeue();
            if (step != "call")
                Console.WriteLine("> " + step + (step == "print" ? "" : " " + string.Join(" ", steps.Take(step == "set" ? 3 : 1))));
            switch (step)
            {
                case "call": Call(steps); break;
                case "set": Set(steps.Dequeue(), steps.Dequeue(), steps.Dequeue()); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), steps.Dequeue())); EngineLoop.Frame(FrameTime); break;
                case "wait": Wait(float.Parse(steps.Dequeue(), CultureInfo.InvariantCulture)); break;
                case "print": Dump.Print(); break;
                default: throw new ArgumentException("unknown step " + step);
            }
        }
        Wait(3 * FrameTime);
        Dump.Print();
        EngineLoop.Quit();
        return 0;
    }

    static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += FrameTime)
            EngineLoop.Frame(FrameTime);
    }

    static void Call(Queue<string> steps)
    {
        string target = steps.Dequeue();
        object instance;
        MethodInfo method;
        if (target.Contains("."))
        {
            int dot = target.LastIndexOf('.');
            instance = ResolveTarget(target.Substring(0, dot));
            method = FindMethod(instance as Type ?? instance.GetType(), target.Substring(dot + 1));
            if (instance is Type)
                instance = null;
        }
        else
        {
            string name = steps.Dequeue();
            var go = FindObject(target);
            instance = go.GetComponents<MonoBehaviour>().FirstOrDefault(c => FindMethod(c.GetType(), name, false) != null);
            if (instance == null)
                throw new ArgumentException("no component of " + target + " has " + name);
            method = FindMethod(instance.GetType(), name);
        }
        var parameters = method.GetParameters();
        var texts = parameters.Select(p => typeof(Delegate).IsAssignableFrom(p.ParameterType) ? p.Name : steps.Dequeue()).ToArray();
        Console.WriteLine("> call " + target + " " + (instance is Component ? method.Name + " " : "") + string.Join(" ", texts));
        var values = parameters.Select((p, i) => Parse(texts[i], p.ParameterType)).ToArray();
        object result;
        try
        {
            result = method.Invoke(instance, values);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("  threw " + e.InnerException);
            return;
        }
        if (method.ReturnType != typeof(void))
            Console.WriteLine("  returned " + Dump.Describe(result));
    }

    static void CallbackRan(string name, object[] args)
    {
        Console.WriteLine("  callback " + name + " ran" + (args.Length > 0 ? " with " + string.Join(", ", args.Select(Dump.Describe)) : ""));
    }

    static MethodInfo FindMethod(Type type, string name, bool required = true)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name);
        if (method == null && required)
            throw new ArgumentException(type.Name + " has no method " + name);
        return method;
    }

    /// <summary>"Class" gives the type, "Class.Instance" the singleton, a plain name a scene object.</summary>
    static object ResolveTarget(string text)
    {
        string[] parts = text.Split('.');
        var type = FindType(parts[0]);
        if (type == null)
            return FindObject(text);
        if (parts.Length == 1)
            return type;
        return type.GetProperty(parts[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
    }

    public static Type FindType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetName().Name == "Game" || a.GetName().Name == "UnityEngine")
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);
    }

    static GameObject FindObject(string name)
    {
        var go = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)") ?? Scenes.FindInactive(name);
        if (go == null)
            throw new ArgumentException("no object named " + name);
        return go;
    }

    static void Set(string target, string field, string value)
    {
        object instance = ResolveTarget(target);
        var go = instance as GameObject;
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        if (go != null)
            instance = go.GetComponents<Component>().First(c => c.GetType().GetField(field, flags) != null || c.GetType().GetProperty(field, flags) != null);
        var f = instance.GetType().GetField(field, flags);
        if (f != null)
            f.SetValue(instance, Parse(value, f.FieldType));
        else
        {
            var p = instance.GetType().GetProperty(field, flags);
            p.SetValue(instance, Parse(value, p.PropertyType));
        }
    }

    /// <summary>A delegate argument is a callback that says when it runs (the step names none).</summary>
    static object Parse(string text, Type type)
    {
        if (typeof(Delegate).IsAssignableFrom(type))
        {
            var parameters = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            var body = Expression.Call(typeof(Program).GetMethod(nameof(CallbackRan), BindingFlags.NonPublic | BindingFlags.Static), Expression.Constant(text), args);
            return Expression.Lambda(type, body, parameters).Compile();
        }
        if (type == typeof(string))
            return text;
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type.IsPrimitive || type == typeof(decimal))
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        return JsonSerializer.Deserialize(text, type, new JsonSerializerOptions { IncludeFields = true });
    }
}
