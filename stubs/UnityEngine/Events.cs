// Stand-in for Unity's UnityEvent: listeners are delegates; a copied event points at the copied objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> _Listeners = new List<Delegate>();

        internal UnityEventBase CopyRemapped(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate listener in _Listeners)
            {
                Object mapped;
                if (listener.Target is Object target && map.TryGetValue(target, out mapped))
                {
                    copy._Listeners.Add(Delegate.CreateDelegate(listener.GetType(), mapped, listener.Method));
                }
                else if (listener.Target != null && listener.Target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
                {
                    // A call with arguments (a lambda): its captured objects point at the copies too.
                    object closure = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(listener.Target, null);
                    foreach (System.Reflection.FieldInfo f in closure.GetType().GetFields())
                    {
                        if (f.GetValue(closure) is Object captured && map.TryGetValue(captured, out mapped))
                        {
                            f.SetValue(closure, mapped);
                        }
                    }
                    copy._Listeners.Add(Delegate.CreateDelegate(listener.GetType(), closure, listener.Method));
                }
                else
                {
                    copy._Listeners.Add(listener);
                }
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            _Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in _Listeners.ToList())
            {
                try
                {
                    listener();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            _Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _Listeners.ToList())
            {
                try
                {
                    listener(arg0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
