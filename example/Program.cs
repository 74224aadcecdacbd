// The example program: it plays the Unity engine's part for the game (loads the scenes, runs the
// frames, takes the user's input as typed commands). It is not the engine and draws nothing.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays the engine's part and no more: loads scene "splash", runs frames at 60 a second and
    /// takes the user's input as typed commands, one a line.
    /// </summary>
    public static class Program
    {
        const string Usage = "commands: frames N | wait S | call TARGET METHOD [ARG] | key NAME | tap [BUTTON] | hold N | "
            + "touch A B | part A B | move NAME X Y | pause | resume | quit | load SCENE | show | prefs KEY...";

        public static void Main()
        {
            Scenes.Register();
            EngineHost.Load("splash");
            string line;
            while ((line = Console.ReadLine()) != null && Typed(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) { }
        }

        static bool Typed(string[] words)
        {
            try { return Run(words); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine(Usage);
                return true;
            }
        }

        /// <summary>Runs one command; false once the user quits.</summary>
        public static bool Run(string[] words)
        {
            if (words.Length == 0) return true;
            string[] args = words.Skip(1).ToArray();
            switch (words[0])
            {
                case "frames": EngineHost.Frames(int.Parse(args[0])); break;
                case "wait": EngineHost.Seconds(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
                case "call": Call(args[0], args[1], args.Length > 2 ? string.Join(" ", args.Skip(2)) : null); break;
                case "key":
                    EngineHost.Press((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
                    EngineHost.Frame();
                    break;
                case "tap":
                    if (args.Length > 0) Tap(args[0]);
                    else EngineHost.Mouse(true, true);
                    EngineHost.Frame();
                    break;
                case "hold":
                    for (int i = 0, n = int.Parse(args[0]); i < n; i++)
                    {
                        EngineHost.Mouse(i == 0, true);
                        EngineHost.Frame();
                    }
                    break;
                case "touch":
                case "part":
                    GameObject a = GameObject.Find(args[0]), b = Nearest(args[1], a);
                    if (a == null || b == null) Console.WriteLine("no active object named " + (a == null ? args[0] : args[1]));
                    else if (words[0] == "touch") EngineHost.Meet(a, b);
                    else EngineHost.Part(a, b);
                    break;
                case "move":
                    GameObject body = GameObject.Find(args[0]);
                    if (body == null) Console.WriteLine("no active object named " + args[0]);
                    else body.transform.position = new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture),
                        float.Parse(args[2], CultureInfo.InvariantCulture), body.transform.position.z);
                    break;
                case "pause": EngineHost.Pause(true); break;
                case "resume": EngineHost.Pause(false); break;
                case "quit":
                    EngineHost.Quit();
                    return false;
                case "load":
                    Application.LoadLevel(args[0]);
                    EngineHost.Frame();
                    break;
                case "show": Show(); break;
                case "prefs":
                    foreach (string key in args) Console.WriteLine(key + " = " + (EngineHost.Pref(key) ?? "(none)"));
                    break;
                default: Console.WriteLine(Usage); break;
            }
            return true;
        }

        /// <summary>The active object of that name nearest to the other one.</summary>
        static GameObject Nearest(string name, GameObject from)
        {
            if (from == null) return null;
            return EngineHost.Objects().Where(go => go.name == name && go.activeInHierarchy && go != from)
                .OrderBy(go => (go.transform.position - from.transform.position).magnitude).FirstOrDefault();
        }

        /// <summary>A finger on the active button of that name: its onClick runs only when it is interactable.</summary>
        static void Tap(string name)
        {
            Button button = Buttons().FirstOrDefault(b => b.name == name);
            if (button == null) Console.WriteLine("no active button named " + name);
            else if (!button.interactable) Console.WriteLine(name + " is not interactable");
            else button.onClick.Invoke();
        }

        static Button[] Buttons()
        {
            return EngineHost.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
                .Where(b => b != null && b.enabled).ToArray();
        }

        /// <summary>A tap on what calls public METHOD of the first active script of type TARGET, or of the object named TARGET.</summary>
        static void Call(string target, string method, string arg)
        {
            foreach (GameObject go in EngineHost.Objects().Where(o => o.activeInHierarchy))
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    if (script.GetType().Name != target && go.name != target) continue;
                    MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                    if (m == null) continue;
                    object[] values = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                    try { m.Invoke(script, values); }
                    catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
                    return;
                }
            Console.WriteLine("no active script " + target + " with public method " + method);
        }

        static object Convert(string text, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, text, true) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prints the screen: the scene, each active Text as "object: text", the GUI text areas, and
        /// the active buttons on one line, "(not interactable)" after those that are greyed.
        /// </summary>
        static void Show()
        {
            Console.WriteLine("scene: " + Application.loadedLevelName);
            foreach (GameObject go in EngineHost.Objects().Where(o => o.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled) Console.WriteLine(go.name + ": " + text.text);
            }
            foreach (var area in EngineHost.GuiTexts) Console.WriteLine("GUI text area " + area.Key + ": " + area.Value);
            Console.WriteLine("buttons: " + string.Join(", ", Buttons().Select(b => b.name + (b.interactable ? "" : " (not interactable)"))));
        }
    }
}
