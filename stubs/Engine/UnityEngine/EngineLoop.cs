// Not a Unity API: the stand-in's player loop, which the host drives. Frame(seconds) runs one
// frame (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, then pending destroys);
// Quit() sends OnApplicationQuit and tears the scene down. The rest is internal bookkeeping
// for the objects, their activation and their messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class PendingInvoke
        {
            internal readonly string methodName;
            internal float time;
            internal readonly float repeatRate;

            internal PendingInvoke(string methodName, float time, float repeatRate)
            {
                this.methodName = methodName;
                this.time = time;
                this.repeatRate = repeatRate;
            }
        }

        internal static bool quitRequested;

        /// <summary>What the stand-ins recorded (sounds played, requests sent, ...), for the host to print.</summary>
        public static readonly List<string> Records = new List<string>();

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            foreach (var due in later.Where(l => l.Key <= Time.time).ToList())
            {
                later.Remove(due);
                due.Value();
            }

            foreach (var b in LiveBehaviours())
                StartIfNeeded(b);
            // Here FixedUpdate runs exactly once per frame and bodies step by the whole frame's
            // deltaTime, whereas Unity calls FixedUpdate on a fixed timestep, zero or more times a
            // frame.
            foreach (var b in LiveBehaviours())
                Send(b, "FixedUpdate");
            foreach (Rigidbody body in FindObjectsOfType(typeof(Rigidbody)))
                body.Step(deltaTime);
            foreach (var b in LiveBehaviours())
            {
                StartIfNeeded(b);
                Send(b, "Update");
            }
            foreach (var b in AllBehaviours())
                RunInvokes(b);
            foreach (var b in AllBehaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                foreach (var coroutine in b.coroutines.ToArray())
                {
                    if (coroutine.Ready)
                        coroutine.Step();
                }
            }
            foreach (var b in LiveBehaviours())
                Send(b, "LateUpdate");

            foreach (var pending in pendingDestroys.ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending);
            }
            if (quitRequested)
                Quit();
        }

        /// <summary>Sends OnApplicationQuit to every active behaviour, then destroys the scene.</summary>
        public static void Quit()
        {
            quitRequested = false;
            foreach (var b in AllBehaviours().Where(b => b.gameObject.activeInHierarchy))
                Send(b, "OnApplicationQuit");
            foreach (var go in Roots())
                DestroyNow(go);
            pendingDestroys.Clear();
            later.Clear();
        }

        /// <summary>For the SDK stand-ins: runs an answer at the start of a frame, after the delay.</summary>
        internal static Action Later(Action action, float delay = 0f)
        {
            var entry = new KeyValuePair<float, Action>(Time.time + delay, action);
            later.Add(entry);
            return () => later.Remove(entry);
        }

        internal static void Record(string text)
        {
            Records.Add(text);
        }

        internal static void AddGameObject(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            return gameObjects.Where(go => !go.destroyed).ToList();
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return AllGameObjects().Where(go => go.transform.parent == null);
        }

        static List<MonoBehaviour> AllBehaviours()
        {
            return AllGameObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return AllBehaviours().Where(b => b.enableSent);
        }

        internal static IEnumerable<Component> FindObjectsOfType(Type type)
        {
            return AllGameObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
        }

        static void StartIfNeeded(MonoBehaviour b)
        {
            if (b.started || !b.enableSent || b.destroyed)
                return;
            b.started = true;
            Send(b, "Start");
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (var invoke in b.invokes.ToArray())
            {
                if (invoke.time > Time.time || !b.invokes.Contains(invoke))
                    continue;
                if (invoke.repeatRate < 0f)
                    b.invokes.Remove(invoke);
                else
                    invoke.time += Math.Max(invoke.repeatRate, 1e-4f);
                if (b.enableSent || invoke.repeatRate < 0f)
                    Send(b, invoke.methodName);
            }
        }

        /// <summary>Calls a message method by name, as Unity does: any visibility, the most derived one.</summary>
        internal static void Send(MonoBehaviour b, string name)
        {
            if (b.destroyed)
                return;
            var type = b.GetType();
            var key = Tuple.Create(type, name);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                }
                messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                var result = method.Invoke(b, null);
                var routine = result as System.Collections.IEnumerator;
                if (routine != null)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void AwakeAndEnable(Component component)
        {
            var b = component as MonoBehaviour;
            if (b == null || b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enableSent && b.gameObject.activeInHierarchy && !b.destroyed)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.enableSent)
                return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
                AwakeAndEnable(c);
            foreach (Transform child in go.transform)
                Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Disable(b);
                b.StopAllCoroutines();
            }
            foreach (Transform child in go.transform)
                Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go != null)
            {
                // A parent's components hear OnDestroy before its children's, which are still there.
                foreach (var c in go.components.ToArray())
                    DestroyComponent(c);
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                go.destroyed = true;
                if (go.transform.parent != null && !go.transform.parent.destroyed)
                    go.transform.SetParentWithoutMessages(null);
                gameObjects.Remove(go);
                return;
            }
            var component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                    DestroyNow(component.gameObject);
                else
                {
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                }
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (b.awoken)
                    Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
