// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups, enabling, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject _GameObject;

        public GameObject gameObject
        {
            get { return _GameObject; }
        }

        public Transform transform
        {
            get { return _GameObject._Transform; }
        }

        public override string name
        {
            get { return _GameObject == null ? base.name : _GameObject.name; }
            set { if (_GameObject != null) { _GameObject.name = value; } else { base.name = value; } }
        }

        public string tag
        {
            get { return _GameObject.tag; }
            set { _GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(System.Collections.Generic.List<T> results)
        {
            _GameObject.GetComponentsInChildren(results);
        }

        public T GetComponentInParent<T>()
        {
            return _GameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            return _GameObject.GetComponentsInParent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _GameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool _Enabled = true;

        public bool enabled
        {
            get { return _Enabled; }
            set
            {
                if (_Enabled == value)
                {
                    return;
                }
                _Enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _Enabled && _GameObject != null && _GameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _Awoken;
        [NonSerialized] internal bool _Live;
        [NonSerialized] internal bool _Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Engine.Call(this, methodName, value);
            return StartCoroutine((IEnumerator)result);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
