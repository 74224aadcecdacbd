using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example program does and drives it with the program's own commands.
/// Each test body runs as a new start of the app: in a fresh load of the engine, the game and the
/// program, so that every static is as at a process's start, with an empty data folder.
/// </summary>
static class Play
{
#pragma warning disable CS0649 // set by reflection in the fresh start
    static bool fresh;
#pragma warning restore CS0649

    /// <summary>In the test's first line: false inside the fresh start, where the body goes on.</summary>
    public static bool Fresh()
    {
        if (fresh) return false;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        MethodBase test = new StackFrame(1).GetMethod();
        Again(test.DeclaringType, test.Name);
        return true;
    }

    /// <summary>Runs the method as a new start of the app that keeps the data folder.</summary>
    public static void Again(Type type, string method)
    {
        AppStart start = new AppStart();
        try
        {
            Type inner = start.LoadFromAssemblyPath(typeof(Play).Assembly.Location).GetType(type.FullName);
            inner.Assembly.GetType("Play").GetField("fresh", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            MethodInfo body = inner.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            body.Invoke(body.IsStatic ? null : Activator.CreateInstance(inner), null);
        }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally { start.Unload(); }
    }

    /// <summary>Loads its own engine, game and program; the rest is shared.</summary>
    sealed class AppStart : AssemblyLoadContext
    {
        public AppStart() : base("start", true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Play).Assembly.Location), name.Name + ".dll");
            return name.Name is "UnityEngine" or "Game" or "Host" ? LoadFromAssemblyPath(path) : null;
        }
    }

    public static void Start()
    {
        EngineHost.Output = TextWriter.Null;
        // Connections to this port are refused at once, so the ads config fetch fails fast.
        if (Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT") == null)
            Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", "http://127.0.0.1:9");
        Host.Scenes.Register();
        EngineHost.Load("splash");
    }

    public static void Run(string command) { Host.Program.Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }

    public static void ToMain()
    {
        Start();
        Run("frames 1");
        SplashToMain();
    }

    public static void SplashToMain()
    {
        Run("call Splash loadMainScreen");
        // The splash waits for the ads config fetch, a real request that fails in real time.
        for (int i = 0; i < 900 && Application.loadedLevelName != "main"; i++) Run("frames 1");
        Assert.Equal("main", Application.loadedLevelName);
        Run("frames 30");
    }

    public static void ToLevel1()
    {
        ToMain();
        Run("call mainMenu playButton");
        Run("frames 10");
        Assert.Equal("level1", Application.loadedLevelName);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Script<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    public static int Coins { get { return PlayerPrefs.GetInt("coin", 0); } set { PlayerPrefs.SetInt("coin", value); } }
    public static bool Logged(string part) { return EngineHost.Lines.Exists(l => l.Contains(part)); }
    public static void NoErrors() { Assert.Empty(EngineHost.Errors); }
}
