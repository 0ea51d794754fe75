// Stand-in for Unity's GameObject: components, activation, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> _Components = new List<Component>();
        [NonSerialized] internal bool _ActiveSelf = true;
        [NonSerialized] internal bool _InWorld;
        [NonSerialized] internal bool _DontDestroy;
        [NonSerialized] internal Transform _Transform;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
            _Transform = (Transform)Activator.CreateInstance(transformType, true);
            _Transform._GameObject = this;
            _Components.Add(_Transform);
            Engine.Register(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform
        {
            get { return _Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _Transform; t != null; t = t._Parent)
                {
                    if (!t._GameObject._ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (!value && was)
            {
                Engine.Deactivate(this);
            }
            _ActiveSelf = value;
            if (value && activeInHierarchy)
            {
                Engine.Activate(this);
            }
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            if (typeof(RectTransform) == type)
            {
                if (!(_Transform is RectTransform))
                {
                    RectTransform rt = new RectTransform();
                    rt.ReplaceTransform(_Transform);
                }
                return _Transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c._GameObject = this;
            Engine.SerializedDefaults(c);
            _Components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _Components)
            {
                if (type.IsInstanceOfType(c) && !c._Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return _Components.Where(c => type.IsInstanceOfType(c) && !c._Destroyed).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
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
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(false));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents(type));
            foreach (Transform child in _Transform._Children.ToList())
            {
                child._GameObject.CollectInChildren(type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            for (Transform t = _Transform; t != null; t = t._Parent)
            {
                if (includeInactive || t._GameObject.activeInHierarchy)
                {
                    found.AddRange(t._GameObject.GetComponents(typeof(T)));
                }
            }
            return found.Cast<T>().ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.SendMessage(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                GameObject root = Engine.WorldObjects().FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
                Transform found = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
                return parts.Length == 1 ? root : found == null ? null : found.gameObject;
            }
            return Engine.WorldObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.WorldObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
