using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host: does Unity's part. It registers the scenes, starts in the first one and plays the commands read from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed")
            {
                UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            }
            else if (args[i] == "--data")
            {
                Application.persistentDataPath = args[i + 1];
            }
        }
        Scenes.Register();
        EngineHost.LoadScene(Scenes.Gate);
        EngineHost.Step();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
            {
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(Command(line.Trim()));
            }
        }
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "load":
                EngineHost.LoadScene(rest);
                EngineHost.Step();
                return "loaded " + EngineHost.LoadedScene;
            case "wait":
                EngineHost.Run(F(rest));
                return "";
            case "tap":
                EngineHost.Touch(TouchPhase.Began, new Vector2(F(words[1]), F(words[2])), Vector2.zero);
                EngineHost.Step();
                EngineHost.Touch(TouchPhase.Ended, new Vector2(F(words[1]), F(words[2])), Vector2.zero);
                EngineHost.Step();
                return "";
            case "drag":
                Drag(new Vector2(F(words[1]), F(words[2])), new Vector2(F(words[3]), F(words[4])));
                return "";
            case "touch":
                EngineHost.Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), words[1], true), new Vector2(F(words[2]), F(words[3])), Vector2.zero);
                EngineHost.Step();
                return "";
            case "tilt":
                Input.acceleration = new Vector3(F(words[1]), 0f, 0f);
                return "";
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                EngineHost.Step();
                return "";
            case "hold":
            case "release":
                EngineHost.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words[0] == "hold");
                EngineHost.Step();
                return "";
            case "click":
                return Click(rest);
            case "type":
                return Type(words[1], rest.Substring(words[1].Length).Trim());
            case "scroll":
                return Scroll(words[1], F(words[2]));
            case "browse":
                Application.OpenURL(rest);
                return "";
            case "focus":
                EngineHost.Focus();
                EngineHost.Step();
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + words[0];
        }
    }

    static void Drag(Vector2 from, Vector2 to)
    {
        const int steps = 6;
        EngineHost.Touch(TouchPhase.Began, from, Vector2.zero);
        EngineHost.Step();
        for (int i = 1; i <= steps; i++)
        {
            Vector2 delta = (to - from) / steps;
            EngineHost.Touch(i == steps ? TouchPhase.Ended : TouchPhase.Moved, from + delta * i, delta);
            EngineHost.Step();
        }
    }

    static GameObject Named(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    static string Click(string name)
    {
        GameObject target = Named(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button != null)
        {
            if (!button.interactable)
            {
                return name + " is not interactable";
            }
            button.Click();
            EngineHost.Step();
            return "";
        }
        EngineHost.ClickGui(name);
        EngineHost.Step();
        return EngineHost.GuiDrawn.Contains("[" + name + "]") ? "" : "nothing named " + name;
    }

    static string Type(string name, string text)
    {
        GameObject target = Named(name);
        InputField field = target == null ? null : target.GetComponent<InputField>();
        if (field == null)
        {
            EngineHost.TypeGui(text);
            EngineHost.Step();
            return EngineHost.GuiDrawn.Any(d => d.StartsWith("<")) ? "" : "nothing named " + name;
        }
        field.text = text;
        field.onEndEdit.Invoke(text);
        EngineHost.Step();
        return "";
    }

    static string Scroll(string name, float dx)
    {
        GameObject target = Named(name);
        ScrollRect scroll = target == null ? null : target.GetComponentInChildren<ScrollRect>() ?? target.GetComponentInParent<ScrollRect>();
        if (scroll == null)
        {
            return "nothing to scroll named " + name;
        }
        scroll.content.anchoredPosition += new Vector2(dx, 0f);
        scroll.velocity = new Vector2(dx * 10f, 0f);
        scroll.onValueChanged.Invoke(scroll.normalizedPosition);
        EngineHost.Step();
        scroll.velocity = Vector2.zero;
        EngineHost.Run(1f);
        return "";
    }

    public static string Show()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.enabled && c.GetComponentsInParent<Canvas>().All(p => p.enabled)))
        {
            if (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null)
            {
                continue;
            }
            text.AppendLine("[" + canvas.name + "]");
            foreach (Graphic g in canvas.GetComponentsInChildren<Graphic>())
            {
                Canvas inner = g.GetComponentInParent<Canvas>();
                if (!g.enabled || inner != canvas && !inner.enabled)
                {
                    continue;
                }
                if (g is Text t && t.text.Length > 0)
                {
                    text.AppendLine("  " + g.name + ": " + t.text.Replace("\n", " / "));
                }
                else if (g is Image i && i.sprite != null && i.GetComponent<Button>() == null)
                {
                    text.AppendLine("  " + g.name + " (image " + i.sprite.name + ")");
                }
                if (g.GetComponent<Button>() != null)
                {
                    text.AppendLine("  " + g.name + " (button" + (g.GetComponent<Button>().interactable ? "" : ", off") + ")");
                }
            }
        }
        foreach (string drawn in EngineHost.GuiDrawn)
        {
            text.AppendLine("  gui " + drawn);
        }
        text.Append("coins " + (UnityEngine.Object.FindObjectOfType<CoinOwner>() != null ? CoinOwner.Coins.ToString() : "-"));
        ScoreTracker score = UnityEngine.Object.FindObjectOfType<ScoreTracker>();
        if (score != null)
        {
            text.Append(", score " + score.CurrentScore);
        }
        text.Append(", scene " + EngineHost.LoadedScene + ", time scale " + Time.timeScale);
        return text.ToString();
    }
}
