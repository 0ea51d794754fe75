using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The host's scene tools: objects, components and UI elements made as Unity's scene loader would make them.
public static class Build
{
    public static GameObject Object(string name, Transform parent = null, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            EngineHost.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    public static T Add<T>(string name, Transform parent, params object[] fields) where T : Component
    {
        return Add<T>(Object(name, parent, parent != null && parent is RectTransform), fields);
    }

    public static Canvas Canvas(string name, Transform parent = null, bool enabled = true)
    {
        Canvas canvas = Add<Canvas>(Object(name, parent, true));
        canvas.enabled = enabled;
        return canvas;
    }

    public static Text Text(Transform parent, string name, string text = "")
    {
        Text label = Add<Text>(Object(name, parent, true));
        label.text = text;
        return label;
    }

    public static Text Label(Transform parent, string name, int localizationId)
    {
        Text label = Text(parent, name);
        Add<LocalizedLabelGUI>(label.gameObject, "_LocalizationNumber", localizationId);
        return label;
    }

    public static Image Image(Transform parent, string name, Sprite sprite = null)
    {
        Image image = Add<Image>(Object(name, parent, true));
        image.sprite = sprite;
        return image;
    }

    public static Button Button(Transform parent, string name, UnityAction onClick = null, string text = null)
    {
        Button button = Add<Button>(Object(name, parent, true));
        button.targetGraphic = Add<Image>(button.gameObject);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        if (text != null)
        {
            Text(button.transform, name + "Text", text);
        }
        return button;
    }

    public static Sprite Sprite(string name)
    {
        return UnityEngine.Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    public static GameObject Prefab(Func<GameObject> build)
    {
        return EngineHost.Prefab(build);
    }
}
