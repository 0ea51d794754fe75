// Stand-in for Unity's player: what the host (the example, the tests) calls to build scenes and prefabs, run frames and give input.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            Engine.Scenes[name] = (buildIndex, build);
        }

        public static void LoadScene(string name)
        {
            Engine.LoadScene(name);
        }

        public static string LoadedScene
        {
            get { return Engine.LoadedScene; }
        }

        public static GameObject Prefab(Func<GameObject> build)
        {
            BuildMode saved = Engine.Mode;
            Engine.Mode = BuildMode.Prefab;
            try
            {
                return build();
            }
            finally
            {
                Engine.Mode = saved;
            }
        }

        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static object Get(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f.GetValue(target);
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static void Step()
        {
            Engine.Frame(FrameTime);
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds && !Application.QuitRequested; t += FrameTime)
            {
                Step();
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.NextDown.Add(key);
        }

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
            {
                Input.Held.Add(key);
                Input.NextDown.Add(key);
            }
            else
            {
                Input.Held.Remove(key);
                Input.NextUp.Add(key);
            }
        }

        public static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
        {
            Input.NextTouches.Add(new Touch { phase = phase, position = position, deltaPosition = delta });
        }

        public static void Focus()
        {
            Engine.BroadcastAll("OnApplicationFocus", false);
            Engine.BroadcastAll("OnApplicationFocus", true);
        }

        public static void ClickGui(string label)
        {
            GUI.NextClick = label;
        }

        public static void TypeGui(string text)
        {
            GUI.NextText[""] = text;
        }

        public static string[] GuiDrawn
        {
            get { return GUI.LastDrawn.ToArray(); }
        }
    }
}
