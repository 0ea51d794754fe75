using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helper: the web-service stand-in runs once for all tests; each test runs in a fresh load of the game (its own static state) on a fresh device.
public static class Game
{
    static Process _Servers;

    // Runs the test body in a fresh load of the game's assemblies, as a new start of the program.
    public static void Run(Action test)
    {
        StartServers();
        GameContext context = new GameContext();
        Module module = context.LoadFromAssemblyPath(typeof(Game).Assembly.Location).ManifestModule;
        MethodBase method = module.ResolveMethod(test.Method.MetadataToken);
        object target = null;
        if (test.Target != null)
        {
            Type type = module.ResolveType(test.Target.GetType().MetadataToken);
            FieldInfo singleton = type.GetField("<>9", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            target = singleton != null ? singleton.GetValue(null) : Activator.CreateInstance(type);
            foreach (FieldInfo field in singleton != null ? new FieldInfo[0] : test.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                type.GetField(field.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, field.GetValue(test.Target));
            }
        }
        try
        {
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }

    class GameContext : AssemblyLoadContext
    {
        public GameContext() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return new[] { "UnityEngine", "Sdk", "FallOfCutie", "Example", "Tests" }.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
        }
    }

    static void StartServers()
    {
        if (_Servers != null)
        {
            return;
        }
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs")))
        {
            root = Path.GetDirectoryName(root);
        }
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string dll = Path.Combine(root, "stubs", "Servers", "bin", "Debug", "net10.0", "Servers.dll");
        _Servers = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { RedirectStandardOutput = true, UseShellExecute = false });
        List<string> log = new List<string>();
        AppContext.SetData("ServerLog", log);
        _Servers.OutputDataReceived += (s, e) =>
        {
            lock (log)
            {
                log.Add(e.Data);
            }
        };
        _Servers.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => _Servers.Kill();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        for (int i = 0; i < 100 && !Listening(port); i++)
        {
            System.Threading.Thread.Sleep(100);
        }
    }

    static bool Listening(int port)
    {
        try
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }

    // Starts the game on a fresh device (or on the given device folder) and loads the scene.
    public static string Start(string scene, string data = null, int seed = 1)
    {
        UnityEngine.Debug.Output = line => { };
        Application.persistentDataPath = data ?? NewDevice();
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        return Do("load " + scene);
    }

    public static string NewDevice()
    {
        return Path.Combine(Path.GetTempPath(), "foc-tests", Guid.NewGuid().ToString("N"));
    }

    // Types the commands into the example host, as a player would.
    public static string Do(params string[] commands)
    {
        return string.Join("\n", commands.Select(Program.Command));
    }

    // Waits a moment for the web-service stand-in to have printed a line containing all the parts.
    public static bool ServerSaw(params string[] parts)
    {
        List<string> log = (List<string>)AppContext.GetData("ServerLog");
        for (int i = 0; i < 40; i++)
        {
            lock (log)
            {
                if (log.Any(line => line != null && parts.All(line.Contains)))
                {
                    return true;
                }
            }
            System.Threading.Thread.Sleep(50);
        }
        return false;
    }

    // Sends a score to the highscore stand-in, as another phone would.
    public static void PostScore(string name, int score, string animal)
    {
        WWWForm form = new WWWForm();
        form.AddField("Service", "SubmitScore");
        form.AddField("PlayerName", name);
        form.AddField("PlayerScore", score);
        form.AddField("AnimalName", animal);
        WWW post = new WWW("http://highscores.example/focweb/foc_highscore.php", form);
        while (!post.isDone)
        {
            System.Threading.Thread.Sleep(5);
        }
    }

    // Runs the body with the web services out of reach, as on a phone without a connection.
    public static void Offline(Action body)
    {
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        try
        {
            body();
        }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", proxy);
        }
    }

    public static string Show()
    {
        return Program.Show();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
