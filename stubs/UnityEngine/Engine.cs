// Stand-in for Unity's player loop: the world, lifecycle messages, coroutines, Invoke, deferred Destroy, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal enum BuildMode
    {
        None,
        Scene,
        Prefab,
        Clone
    }

    internal class InvokeEntry
    {
        public MonoBehaviour Owner;
        public string Method;
        public float Time;
        public float Repeat;
    }

    internal static class Engine
    {
        internal static BuildMode Mode = BuildMode.None;
        static List<GameObject> _World = new List<GameObject>();
        static List<Coroutine> _Coroutines = new List<Coroutine>();
        static List<InvokeEntry> _Invokes = new List<InvokeEntry>();
        static List<Object> _PendingDestroy = new List<Object>();
        static List<KeyValuePair<float, Object>> _TimedDestroy = new List<KeyValuePair<float, Object>>();
        static Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Dictionary<string, (int Index, Action Build)> Scenes = new Dictionary<string, (int, Action)>();
        internal static string PendingScene;
        internal static string LoadedScene = "";

        internal static IEnumerable<GameObject> WorldObjects()
        {
            return _World.Where(g => !g._Destroyed).ToList();
        }

        internal static void Register(GameObject go)
        {
            go._InWorld = Mode != BuildMode.Prefab;
            if (go._InWorld)
            {
                _World.Add(go);
            }
        }

        static bool Quiet
        {
            get { return Mode != BuildMode.None; }
        }

        #region Messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (_Methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null)
                {
                    break;
                }
            }
            _Methods[(type, name)] = found;
            return found;
        }

        internal static object Call(Component target, string name, object arg)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            return Invoke(target, method, arg);
        }

        static object Invoke(Component target, MethodInfo method, object arg)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool SendMessage(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go._Components.ToList())
            {
                if (c is MonoBehaviour && !c._Destroyed)
                {
                    MethodInfo method = FindMethod(c.GetType(), name);
                    if (method != null)
                    {
                        received = true;
                        object result = Invoke(c, method, arg);
                        if (result is IEnumerator routine)
                        {
                            StartCoroutine((MonoBehaviour)c, routine);
                        }
                    }
                }
            }
            return received;
        }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in _World.ToList())
            {
                foreach (Component c in go._Components)
                {
                    if (c is MonoBehaviour mb && mb._Live && !mb._Destroyed)
                    {
                        live.Add(mb);
                    }
                }
            }
            return live;
        }

        // Like Unity's delayed Start calls, a behaviour made by another's Start starts in the same frame.
        static IEnumerable<MonoBehaviour> Unstarted()
        {
            List<MonoBehaviour> pending;
            while ((pending = LiveBehaviours().Where(mb => !mb._Started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in pending)
                {
                    yield return mb;
                }
            }
        }

        static void Broadcast(string name, object arg, bool startedOnly)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb._Live && !mb._Destroyed && (!startedOnly || mb._Started) && FindMethod(mb.GetType(), name) != null)
                {
                    // As in Unity, OnApplicationFocus and the like may be coroutines.
                    if (Call(mb, name, arg) is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
        }

        internal static void BroadcastAll(string name, object arg)
        {
            Broadcast(name, arg, false);
        }
        #endregion

        #region Lifecycle
        internal static void ComponentAdded(Component c)
        {
            if (!Quiet && c._GameObject._InWorld)
            {
                RefreshComponents(c._GameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour && !Quiet && b._GameObject != null && b._GameObject._InWorld)
            {
                RefreshComponents(b._GameObject);
            }
        }

        internal static void Activate(GameObject go)
        {
            Refresh(go);
        }

        internal static void Deactivate(GameObject go)
        {
            go._ActiveSelf = false;
            Refresh(go);
            go._ActiveSelf = true;
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (go._Transform._Parent != null && go._Transform._Parent._GameObject._InWorld != go._InWorld && Mode != BuildMode.Prefab)
            {
                go._InWorld = go._Transform._Parent._GameObject._InWorld;
            }
            if (wasActive != go.activeInHierarchy)
            {
                Refresh(go);
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (Quiet || !go._InWorld || go._Destroyed)
            {
                return;
            }
            RefreshComponents(go);
            foreach (Transform child in go._Transform._Children.ToList())
            {
                Refresh(child._GameObject);
            }
        }

        static void RefreshComponents(GameObject go)
        {
            foreach (Component c in go._Components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb._Destroyed)
                {
                    continue;
                }
                if (!mb._Awoken && go.activeInHierarchy)
                {
                    mb._Awoken = true;
                    Call(mb, "Awake", null);
                }
                bool should = go.activeInHierarchy && mb.enabled && !mb._Destroyed;
                if (should && !mb._Live)
                {
                    mb._Live = true;
                    Call(mb, "OnEnable", null);
                }
                else if (!should && mb._Live)
                {
                    mb._Live = false;
                    Call(mb, "OnDisable", null);
                }
                if (!go.activeInHierarchy)
                {
                    StopCoroutines(mb, x => true);
                }
            }
        }
        #endregion

        #region Destroy
        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null)
            {
                return;
            }
            if (delay > 0f)
            {
                _TimedDestroy.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
            }
            else if (!_PendingDestroy.Contains(obj))
            {
                _PendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj._Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go._Transform._Children.ToList())
                {
                    DestroyNow(child._GameObject);
                }
                foreach (Component c in go._Components.ToList())
                {
                    DestroyComponent(c, false);
                }
                go._Components.ForEach(c => c._Destroyed = true);
                go._Destroyed = true;
                _World.Remove(go);
                if (go._Transform._Parent != null)
                {
                    go._Transform._Parent._Children.Remove(go._Transform);
                }
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c._GameObject._Components.Remove(c);
            }
            else
            {
                obj._Destroyed = true;
            }
        }

        // Like Unity, a GameObject's components are all still there while each of them gets OnDestroy.
        static void DestroyComponent(Component c, bool mark = true)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb._Live)
                {
                    mb._Live = false;
                    Call(mb, "OnDisable", null);
                }
                if (mb._Awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
            c._Destroyed |= mark;
        }
        #endregion

        #region Coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner._GameObject._InWorld || !owner._GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { Owner = owner, MethodName = routine.GetType().Name.Split('>')[0].TrimStart('<') };
            c.Stack.Push(routine);
            _Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in _Coroutines.Where(c => c.Owner == (object)owner && match(c)).ToList())
            {
                c.Done = true;
                _Coroutines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.LastFrame = Time.frameCount;
            c.Wait = null;
            while (c.Stack.Count > 0)
            {
                IEnumerator top = c.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    c.Stack.Clear();
                }
                if (!moved)
                {
                    if (c.Stack.Count > 0)
                    {
                        c.Stack.Pop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                c.Wait = current;
                if (current is WaitForSeconds wait)
                {
                    c.ResumeTime = Time.time + wait.Seconds;
                }
                return;
            }
            c.Done = true;
            _Coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.Wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || c.LastFrame >= Time.frameCount)
            {
                return false;
            }
            switch (c.Wait)
            {
                case WaitForSeconds w:
                    return Time.time >= c.ResumeTime;
                case Coroutine other:
                    return other.Done;
                case WWW www:
                    return www.isDone;
                default:
                    return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _Coroutines.ToList())
            {
                if (c.Done || !_Coroutines.Contains(c))
                {
                    continue;
                }
                if (c.Owner._Destroyed || !c.Owner._GameObject.activeInHierarchy)
                {
                    c.Done = true;
                    _Coroutines.Remove(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                {
                    Step(c);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in _Invokes.ToList())
            {
                if (!_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Owner._Destroyed)
                {
                    _Invokes.Remove(e);
                    continue;
                }
                if (Time.time >= e.Time)
                {
                    if (e.Repeat > 0f)
                    {
                        e.Time += e.Repeat;
                    }
                    else
                    {
                        _Invokes.Remove(e);
                    }
                    Call(e.Owner, e.Method, null);
                }
            }
        }
        #endregion

        #region Frame
        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            if (Time.deltaTime > 0f)
            {
                Broadcast("FixedUpdate", null, true);
                Physics2D.Simulate(Time.deltaTime);
            }
            foreach (MonoBehaviour mb in Unstarted())
            {
                if (!mb._Started && mb._Live && !mb._Destroyed)
                {
                    mb._Started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            Broadcast("Update", null, true);
            WWW.WaitForPending();
            RunCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate", null, true);
            GUI.BeginOnGUI();
            Broadcast("OnGUI", null, true);
            GUI.EndOnGUI();
            RunCoroutines(true);
            foreach (KeyValuePair<float, Object> timed in _TimedDestroy.ToList())
            {
                if (Time.time >= timed.Key)
                {
                    _TimedDestroy.Remove(timed);
                    Destroy(timed.Value, 0f);
                }
            }
            foreach (Object obj in _PendingDestroy.ToList())
            {
                DestroyNow(obj);
            }
            _PendingDestroy.Clear();
            Input.EndFrame();
            if (PendingScene != null)
            {
                string scene = PendingScene;
                PendingScene = null;
                LoadScene(scene);
            }
        }

        internal static void LoadScene(string name)
        {
            (int Index, Action Build) scene = Scenes[name];
            foreach (GameObject go in _World.Where(g => g._Transform._Parent == null && !g._DontDestroy).ToList())
            {
                DestroyNow(go);
            }
            _PendingDestroy.Clear();
            LoadedScene = name;
            Mode = BuildMode.Scene;
            try
            {
                scene.Build();
            }
            finally
            {
                Mode = BuildMode.None;
            }
            foreach (GameObject go in _World.Where(g => g._Transform._Parent == null).ToList())
            {
                Refresh(go);
            }
            Broadcast("OnLevelWasLoaded", scene.Index, false);
            foreach (Object obj in _PendingDestroy.ToList())
            {
                DestroyNow(obj);
            }
            _PendingDestroy.Clear();
        }

        internal static void RequestScene(string name)
        {
            PendingScene = name;
        }

        internal static string SceneName(int index)
        {
            return Scenes.First(s => s.Value.Index == index).Key;
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original)._GameObject;
            BuildMode saved = Mode;
            if (Mode == BuildMode.None)
            {
                Mode = BuildMode.Clone;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            try
            {
                root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                if (parent != null)
                {
                    root._Transform.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    root._Transform.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    root._Transform.rotation = rotation.Value;
                }
            }
            finally
            {
                Mode = saved;
            }
            Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = source._Transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy._ActiveSelf = source._ActiveSelf;
            map[source] = copy;
            map[source._Transform] = copy._Transform;
            CopyFields(source._Transform, copy._Transform, map);
            foreach (Component c in source._Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc._GameObject = copy;
                copy._Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source._Transform._Children)
            {
                GameObject childCopy = CloneTree(child._GameObject, map);
                childCopy._Transform._Parent = copy._Transform;
                copy._Transform._Children.Add(childCopy._Transform);
            }
            return copy;
        }

        static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.FieldType.IsSubclassOf(typeof(Delegate)))
                    {
                        continue;
                    }
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    {
                        yield return f;
                    }
                }
            }
        }

        // A component of a scene or prefab comes from Unity's serializer: its serialized strings, arrays and lists are never null.
        internal static void SerializedDefaults(Component c)
        {
            if (Mode != BuildMode.Scene && Mode != BuildMode.Prefab)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (IsEngineType(f.DeclaringType) || f.GetValue(c) != null || !Serializable(f.FieldType))
                {
                    continue;
                }
                if (f.FieldType == typeof(string))
                {
                    f.SetValue(c, "");
                }
                else if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object value = f.GetValue(source);
                if (!IsEngineType(f.DeclaringType) && !Serializable(f.FieldType))
                {
                    continue;
                }
                f.SetValue(target, CopyValue(value, map));
            }
            if (source is Behaviour b)
            {
                ((Behaviour)target).enabled = b.enabled;
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngineType(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !t.IsGenericType;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.CopyRemapped(map);
            }
            if (value.GetType().IsValueType)
            {
                return value;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }
        #endregion
    }
}
