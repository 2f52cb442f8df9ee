// The start: does Unity's part for the game's scripts over the engine stand-in in stubs/. It loads
// scene 0 (or the build index given as the argument) and reads lines until end of input or quit:
//   OBJECT METHOD [ARG]   a button, UI or animation event: the public method on the object or its
//                         components; ARG is a number, true/false, text or an object's name
//   OBJECT FIELD VALUE    sets an inspector field (debugPath, say)
//   wait SECONDS | key NAME [SECONDS] | hit OBJECT OTHER | load N | show [OBJECT]
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        Show(null);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Registers the scenes and loads one, as the player does at launch.</summary>
    public static void Start(int buildIndex)
    {
        Scenes.Register();
        Engine.Load(buildIndex);
        Engine.Frame();
    }

    /// <summary>Follows one typed line; each runs its frame to the end. Object names may hold spaces.</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : null;
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "wait":
                    Engine.Run(Number(words[1]));
                    return;
                case "key":
                    Input.SetKey(words[1], true);
                    Engine.Run(words.Length > 2 ? Number(words[2]) : Engine.FrameTime);
                    Input.SetKey(words[1], false);
                    return;
                case "hit":
                    Engine.Trigger(Active(words[1]), Active(words[2]).GetComponent<Collider>());
                    break;
                case "load":
                    UnityEngine.SceneManagement.SceneManager.LoadScene(int.Parse(words[1]));
                    break;
                case "show":
                    Show(rest == null ? null : Any(rest));
                    return;
                default:
                    GameObject target = Engine.Objects.Where(g => line.StartsWith(g.name + " ", StringComparison.Ordinal))
                        .OrderByDescending(g => g.name.Length).FirstOrDefault() ?? throw new ArgumentException("no object named " + words[0]);
                    string[] call = line.Substring(target.name.Length + 1).Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                    Call(target, call[0], call.Length > 1 ? call[1] : null);
                    break;
            }
            Engine.Frame();
        }
        catch (Exception e)
        {
            Console.WriteLine("can't follow '" + line + "': " + (e.InnerException ?? e).Message);
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Any(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    static GameObject Active(string name) =>
        GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>Calls the public method, or with ARG sets the inspector field, of that name.</summary>
    static void Call(GameObject target, string name, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach (object owner in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            MethodInfo method = owner.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            FieldInfo field = count == 1 ? owner.GetType().GetField(name) : null;
            if (method != null)
                method.Invoke(owner, count == 0 ? null : new[] { Value(method.GetParameters()[0].ParameterType, arg) });
            else if (field != null)
                field.SetValue(owner, Value(field.FieldType, arg));
            else
                continue;
            return;
        }
        throw new ArgumentException(target.name + " has no method " + name + (count == 0 ? "()" : "(ARG) nor field " + name));
    }

    static object Value(Type type, string arg) =>
        type == typeof(string) ? arg
        : typeof(GameObject).IsAssignableFrom(type) ? Any(arg)
        : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    /// <summary>The active objects with what they show, or one object in full.</summary>
    static void Show(GameObject only)
    {
        if (only == null)
        {
            Console.WriteLine("scene " + Engine.SceneIndex + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture)
                + ", sky " + RenderSettings.skybox + " " + RenderSettings.ambientSkyColor);
            Engine.Gui.ForEach(Console.WriteLine);
            if (Engine.Lines.Count > 0)
                Console.WriteLine("debug path: " + Engine.Lines.Count + " lines ending at " + Engine.Lines.Last().to);
        }
        foreach (GameObject g in only != null ? new[] { only } : Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var parts = g.GetComponents<Component>().Select(c => Describe(c, only != null)).Where(s => s != "");
            Console.WriteLine(g.name + (g.activeSelf ? "" : " (hidden)") + " at " + g.transform.position
                + (only != null ? " turned " + g.transform.eulerAngles + " tag " + g.tag : "") + " " + string.Join(", ", parts));
        }
    }

    static string Describe(Component c, bool full)
    {
        switch (c)
        {
            case Text t: return "text '" + t.text + "'" + (t.enabled ? "" : " (disabled)");
            case Slider s: return "slider " + s.value.ToString(CultureInfo.InvariantCulture);
            case Animator a: return "animator " + a;
            case AudioSource s: return s.isPlaying ? "sound playing" : full ? "sound stopped" : "";
            case ParticleSystem p: return p.isPlaying ? "particles playing" : "";
            case Camera cam: return "camera " + cam.clearFlags;
            case LineRenderer l: return "line " + string.Join(" ", Enumerable.Range(0, l.positionCount).Select(i => l.GetPosition(i)));
            case Rigidbody r: return full ? "rigidbody velocity " + r.velocity + (r.isKinematic ? " kinematic" : "") : "";
            case MonoBehaviour m: return full ? m.GetType().Name : "";
            default: return "";
        }
    }
}
