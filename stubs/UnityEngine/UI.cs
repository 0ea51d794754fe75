// Stand-in for Unity's UI (UnityEngine.UI): graphics, buttons, scroll rects and input fields as records the host reads and clicks.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public List<UIVertex> Draw()
        {
            Rect r = rectTransform != null ? rectTransform.rect : new Rect(-50, -50, 100, 100);
            List<UIVertex> vertices = new List<UIVertex>();
            foreach (Vector2 corner in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) })
            {
                vertices.Add(new UIVertex { position = corner, color = color });
            }
            foreach (BaseVertexEffect effect in GetComponents<BaseVertexEffect>())
            {
                effect.ModifyVertices(vertices);
            }
            return vertices;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;

        public float preferredHeight
        {
            get { return (text.Split('\n').Length) * fontSize; }
        }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, disabledColor = Color.grey }; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image ?? GetComponent<Image>(); }
            set { targetGraphic = value; }
        }

        public bool IsInteractable()
        {
            return interactable;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void Click()
        {
            if (IsActive() && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 _NormalizedPosition;

        // As Unity's: from where the content's rect lies against the scroll rect's own (the view); 0 or 1 on an axis where the content is not larger.
        public Vector2 normalizedPosition
        {
            get
            {
                if (content == null)
                {
                    return _NormalizedPosition;
                }
                Rect view = ((RectTransform)transform).rect;
                Rect moved = content.rect;
                Vector3 offset = content.position - transform.position;
                return new Vector2(Normalized(view.xMin, view.width, moved.xMin + offset.x, moved.width), Normalized(view.yMin, view.height, moved.yMin + offset.y, moved.height));
            }
            set
            {
                _NormalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }

        static float Normalized(float viewMin, float viewSize, float contentMin, float contentSize)
        {
            return contentSize <= viewSize ? (viewMin > contentMin ? 1f : 0f) : (viewMin - contentMin) / (contentSize - viewSize);
        }

        public float verticalNormalizedPosition
        {
            get { return _NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(_NormalizedPosition.x, value); }
        }

        // As Unity's: a content moved since the last frame (by a script too) raises onValueChanged; enabling takes the position as it is.
        Vector2? _PrevPosition;

        void OnEnable()
        {
            _PrevPosition = null;
        }

        void LateUpdate()
        {
            if (content == null)
            {
                return;
            }
            if (_PrevPosition.HasValue && content.anchoredPosition != _PrevPosition.Value)
            {
                onValueChanged.Invoke(normalizedPosition);
            }
            _PrevPosition = content.anchoredPosition;
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        string _Text = "";
        public int characterLimit;
        public Text textComponent;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return _Text; }
            set
            {
                string limited = characterLimit > 0 && value != null && value.Length > characterLimit ? value.Substring(0, characterLimit) : value ?? "";
                if (limited == _Text)
                {
                    return;
                }
                _Text = limited;
                if (textComponent != null)
                {
                    textComponent.text = limited;
                }
                onValueChanged.Invoke(limited);
            }
        }
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        public Vector2 effectDistance = new Vector2(1f, -1f);

        public override void ModifyVertices(List<UIVertex> verts)
        {
        }
    }

    public class Outline : Shadow
    {
    }
}
