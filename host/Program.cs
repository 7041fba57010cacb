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

    static readonly string[] StepNames = { "call", "set", "key", "wait", "print" };

    static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length == 0)
        {
            Console.WriteLine("usage: host <Scene> [step ...]; scenes: " + string.Join(", ", Scenes.Names()));
            return 2;
        }
        int sceneArguments = Scenes.ArgumentCount(args[0]);
        if (!Scenes.Load(args[0], args.Skip(1).Take(sceneArguments).ToArray()))
        {
            Console.WriteLine("unknown scene " + args[0] + "; scenes: " + string.Join(", ", Scenes.Names()));
            return 2;
        }
        // "{bundles}" stands for the root URL of the asset bundles the host builds.
        var steps = new Queue<string>(args.Skip(1 + sceneArguments).Select(arg => arg.Contains("{bundles}") ? arg.Replace("{bundles}", Scenes.BundleRoot) : arg));
        bool started = false;
        while (steps.Count > 0 && !EngineLoop.Records.Contains("application quit"))
        {
            // Leading set steps act as the scene file's values, before the first frame starts the scripts.
            if (!started && steps.Peek() != "set")
            {
                EngineLoop.Frame(FrameTime);
                started = true;
            }
            string step = steps.Dequeue();
            if (step != "call")
                Console.WriteLine("> " + step + (step == "print" ? "" : " " + string.Join(" ", steps.Take(step == "set" ? 3 : 1))));
            try
            {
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
            catch (ArgumentException e)
            {
                // A step naming what the scene does not have says so, drops its words and the run goes on.
                Console.WriteLine("  " + e.Message);
                while (steps.Count > 0 && !StepNames.Contains(steps.Peek()))
                    steps.Dequeue();
            }
        }
        if (!started)
            EngineLoop.Frame(FrameTime);
        Wait(3 * FrameTime);
        Dump.Print();
        EngineLoop.Quit();
        return 0;
    }

    /// <summary>Frames keep to the real clock, as on a device, so network answers have time to come.</summary>
    static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int frames = 0;
        for (float t = 0f; t < seconds - 1e-4f; t += FrameTime)
        {
            EngineLoop.Frame(FrameTime);
            int ahead = (int)(++frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                System.Threading.Thread.Sleep(ahead);
        }
    }

    static void Call(Queue<string> steps)
    {
        string target = steps.Dequeue();
        object instance;
        IEnumerable<MethodInfo> methods;
        if (target.Contains("."))
        {
            // "Class.Method<Type>" calls a generic method with that type argument.
            string name = target.Split('<')[0];
            int dot = name.LastIndexOf('.');
            instance = ResolveTarget(name.Substring(0, dot));
            methods = FindMethods(instance as Type ?? instance.GetType(), name.Substring(dot + 1))
                .Where(m => m.IsGenericMethodDefinition == (name != target))
                .Select(m => m.IsGenericMethodDefinition ? m.MakeGenericMethod(target.Substring(name.Length + 1).TrimEnd('>').Split(',').Select(FindType).ToArray()) : m);
            if (instance is Type)
                instance = null;
        }
        else
        {
            string name = steps.Dequeue();
            instance = FindObject(target).GetComponents<MonoBehaviour>().FirstOrDefault(c => FindMethods(c.GetType(), name).Any());
            if (instance == null)
                throw new ArgumentException("no component of " + target + " has " + name);
            methods = FindMethods(instance.GetType(), name);
            target += " " + name;
        }

        // Of overloads, the one taking the most arguments that parse from the next words, up to
        // the next step.
        MethodInfo method = null;
        string[] texts = null;
        object[] values = null;
        var next = steps.TakeWhile(word => !StepNames.Contains(word)).ToArray();
        foreach (var candidate in methods.OrderByDescending(m => m.GetParameters().Length))
        {
            // Optional parameters past the given words keep their defaults.
            var parameters = candidate.GetParameters();
            bool[] isCallback = parameters.Select(p => typeof(Delegate).IsAssignableFrom(p.ParameterType)).ToArray();
            int used = 0;
            var given = new List<string>();
            var parsed = new List<object>();
            try
            {
                for (int i = 0; i < parameters.Length; ++i)
                {
                    if (!isCallback[i] && used == next.Length)
                    {
                        if (!parameters[i].IsOptional)
                            throw new ArgumentException("too few words");
                        parsed.Add(parameters[i].DefaultValue);
                        continue;
                    }
                    string text = isCallback[i] ? parameters[i].Name : next[used++];
                    given.Add(text);
                    parsed.Add(Parse(text, parameters[i].ParameterType));
                }
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is ArgumentException || e is InvalidCastException)
            {
                continue;
            }
            method = candidate;
            texts = given.ToArray();
            values = parsed.ToArray();
            for (int i = 0; i < used; ++i)
                steps.Dequeue();
            break;
        }
        if (method == null)
            throw new ArgumentException(methods.Any() ? "no " + target + " takes these arguments" : "no method " + target + " that a step can call");
        Console.WriteLine("> call " + target + " " + string.Join(" ", texts));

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
        // A coroutine method runs as its callers run it, through StartCoroutine.
        if (result is System.Collections.IEnumerator && instance is MonoBehaviour)
            ((MonoBehaviour)instance).StartCoroutine((System.Collections.IEnumerator)result);
        else if (method.ReturnType != typeof(void))
            Console.WriteLine("  returned " + Dump.Describe(result));
        else if (instance != null && !(instance is Component))
            Console.WriteLine("  " + instance.GetType().Name + " now " + Dump.Describe(instance));
    }

    static void CallbackRan(string name, object[] args)
    {
        Console.WriteLine("  callback " + name + " ran" + (args.Length > 0 ? " with " + string.Join(", ", args.Select(arg => Dump.Describe(arg, 1))) : ""));
    }

    static IEnumerable<MethodInfo> FindMethods(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // Non-public methods only of the game's own code, so no step reaches a stand-in's test switch.
        return type.GetMethods(flags).Where(m => m.Name == name && (m.IsPublic || m.DeclaringType.Assembly == typeof(NexusMonoBehaviour).Assembly)).ToList();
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
        return new[] { typeof(NexusMonoBehaviour).Assembly, typeof(GameObject).Assembly, typeof(Program).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);
    }

    /// <summary>By name (a copy's "(Clone)" may be left off); "name#2" is the second of that name.</summary>
    static GameObject FindObject(string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0)
        {
            index = int.Parse(name.Substring(hash + 1));
            name = name.Substring(0, hash);
        }
        var go = Scenes.FindAll(name).Concat(Scenes.FindAll(name + "(Clone)")).OrderBy(o => o.activeInHierarchy ? 0 : 1).Skip(index - 1).FirstOrDefault();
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
            instance = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(field, flags) != null || c.GetType().GetProperty(field, flags) != null);
        var f = instance?.GetType().GetField(field, flags);
        var p = instance?.GetType().GetProperty(field, flags);
        if (f != null)
            f.SetValue(instance, Parse(value, f.FieldType));
        else if (p != null)
            p.SetValue(instance, Parse(value, p.PropertyType));
        else
            throw new ArgumentException("no field " + field + " on " + target);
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
        if (type.IsPrimitive)
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        // For an object parameter the text names its class: "WinInitParameter:{...}".
        int colon = text.IndexOf(':');
        if (type == typeof(object) && colon > 0 && FindType(text.Substring(0, colon)) != null)
        {
            type = FindType(text.Substring(0, colon));
            text = text.Substring(colon + 1);
        }
        var options = new JsonSerializerOptions { IncludeFields = true };
        options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
        options.Converters.Add(new PlainValueConverter());
        return JsonSerializer.Deserialize(text, type, options);
    }
}

/// <summary>Reads a JSON value held as object as the plain value it is: text, number, true or false.</summary>
sealed class PlainValueConverter : System.Text.Json.Serialization.JsonConverter<object>
{
    public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.String: return reader.GetString();
            case JsonTokenType.Number: return reader.TryGetInt32(out int i) ? i : (object)reader.GetDouble();
            case JsonTokenType.True: return true;
            case JsonTokenType.False: return false;
            default: return JsonDocument.ParseValue(ref reader).RootElement.Clone();
        }
    }

    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
    {
        JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }
}
