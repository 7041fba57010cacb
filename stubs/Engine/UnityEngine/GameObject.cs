// Stand-in for UnityEngine.GameObject: components, activation with Unity's messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool m_activeSelf = true;

        public int layer;
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AttachComponent(new Transform());
            EngineLoop.AddGameObject(this);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return m_activeSelf && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf)
                return;
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            if (wasActive && !activeInHierarchy)
                EngineLoop.Deactivate(this);
            else if (!wasActive && activeInHierarchy)
                EngineLoop.Activate(this);
        }

        internal void SetActiveWithoutMessages(bool value)
        {
            m_activeSelf = value;
        }

        Component AttachComponent(Component component)
        {
            component.m_gameObject = this;
            if (component is Transform && components.Count > 0)
            {
                // A RectTransform takes the place of the plain Transform, keeping its links.
                var old = (Transform)components[0];
                ((Transform)component).TakeOver(old);
                components[0] = component;
                old.destroyed = true;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        internal Component AddComponentWithoutMessages(Type type, bool addRequired = true)
        {
            if (type == typeof(Transform))
                return transform;
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (addRequired && GetComponent(require.m_Type0) == null)
                    AddComponentWithoutMessages(require.m_Type0);
            }
            return AttachComponent((Component)Activator.CreateInstance(type, true));
        }

        public Component AddComponent(Type type)
        {
            int first = components.Count;
            var component = AddComponentWithoutMessages(type);
            if (activeInHierarchy)
            {
                foreach (var added in components.Skip(first).ToList())
                    EngineLoop.AwakeAndEnable(added);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
                CollectInChildren(child.gameObject, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, whereas Unity's parameterless
            // GetComponentInParent skips components on inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null && !found.Equals(null))
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Finds an active object by name, or by a path of names ("A/B": a B under an A).
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            if (slash > 0)
            {
                foreach (var go in EngineLoop.AllGameObjects())
                {
                    if (go.name != name.Substring(0, slash) || !go.activeInHierarchy)
                        continue;
                    var found = go.transform.Find(name.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy)
                        return found.gameObject;
                }
                return null;
            }
            return EngineLoop.AllGameObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }
}
