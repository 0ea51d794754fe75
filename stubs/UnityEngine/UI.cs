// Stand-in for Unity's UI (UnityEngine.UI): graphics, buttons, scroll rects and input fields as records the host reads and clicks.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
    }

    public class Font : Object
    {
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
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
        public Material material;
        public bool raycastTarget = true;
        public List<UIVertex> Vertices = new List<UIVertex>();

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public void SetVerticesDirty()
        {
        }

        public void SetAllDirty()
        {
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            color = new Color(color.r, color.g, color.b, alpha);
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            color = targetColor;
        }

        public List<UIVertex> Draw()
        {
            Rect r = rectTransform != null ? rectTransform.rect : new Rect(-50, -50, 100, 100);
            Vertices = new List<UIVertex>();
            foreach (Vector2 corner in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) })
            {
                Vertices.Add(new UIVertex { position = corner, color = color });
            }
            foreach (BaseVertexEffect effect in GetComponents<BaseVertexEffect>())
            {
                effect.ModifyVertices(Vertices);
            }
            return Vertices;
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        public int resizeTextMinSize = 10;
        public bool supportRichText = true;
        public float lineSpacing = 1f;

        public float preferredWidth
        {
            get { return text.Length * fontSize * 0.5f; }
        }

        public float preferredHeight
        {
            get { return (text.Split('\n').Length) * fontSize * lineSpacing; }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public float fillAmount = 1f;
        public bool preserveAspect;

        public void SetNativeSize()
        {
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.grey, disabledColor = Color.grey, colorMultiplier = 1f, fadeDuration = 0.1f }; }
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

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public bool isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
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
        public bool inertia = true;
        public float decelerationRate = 0.135f;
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

        public float horizontalNormalizedPosition
        {
            get { return _NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, _NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return _NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(_NormalizedPosition.x, value); }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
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
        public Graphic placeholder;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChange
        {
            get { return onValueChanged; }
        }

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

        public bool isFocused
        {
            get { return false; }
        }
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : BaseVertexEffect
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;

        public override void ModifyVertices(List<UIVertex> verts)
        {
        }
    }

    public class Outline : Shadow
    {
    }
}
