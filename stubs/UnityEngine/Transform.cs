// Stand-in for Unity's Transform and RectTransform: translation only (world position = parent's + local).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _Parent;
        [NonSerialized] internal List<Transform> _Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return _Parent == null ? localPosition : _Parent.position + localPosition; }
            set { localPosition = _Parent == null ? value : value - _Parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return _Parent == null ? localScale : Vector3.Scale(_Parent.lossyScale, localScale); }
        }

        public Transform parent
        {
            get { return _Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return _Parent == null ? this : _Parent.root; }
        }

        public int childCount
        {
            get { return _Children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = _GameObject.activeInHierarchy;
            if (_Parent != null)
            {
                _Parent._Children.Remove(this);
            }
            _Parent = newParent;
            if (newParent != null)
            {
                newParent._Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ParentChanged(_GameObject, wasActive);
        }

        public void DetachChildren()
        {
            foreach (Transform child in _Children.ToArray())
            {
                child.SetParent(null);
            }
        }

        public Transform GetChild(int index)
        {
            return _Children[index];
        }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current._Children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public void SetSiblingIndex(int index)
        {
            if (_Parent != null)
            {
                _Parent._Children.Remove(this);
                _Parent._Children.Insert(Math.Min(index, _Parent._Children.Count), this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        public IEnumerator GetEnumerator()
        {
            return _Children.ToList().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                sizeDelta = new Vector2(size, sizeDelta.y);
            }
            else
            {
                sizeDelta = new Vector2(sizeDelta.x, size);
            }
        }

        internal void ReplaceTransform(Transform old)
        {
            GameObject go = old._GameObject;
            _GameObject = go;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            _Parent = old._Parent;
            _Children = old._Children;
            if (_Parent != null)
            {
                _Parent._Children[_Parent._Children.IndexOf(old)] = this;
            }
            foreach (Transform child in _Children)
            {
                child._Parent = this;
            }
            go._Components[go._Components.IndexOf(old)] = this;
            go._Transform = this;
        }
    }
}
