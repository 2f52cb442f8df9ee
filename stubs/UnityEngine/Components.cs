// Stand-in for Unity's built-in components and services that the game's scripts call: Camera,
// Rigidbody, Collider, Animator, AudioSource, ParticleSystem, LineRenderer, Material, RenderSettings,
// Physics, Physics2D, PlayerPrefs, Debug, Screen, GUI, Resources and RequireComponent. Nothing is
// rendered or heard: each keeps what it was told, so the host can show it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Color = 2 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Screen pixels (x, y) and depth (z) of a world point, through a 60 degree view.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / Mathf.Tan(30f * Mathf.Deg2Rad);
            return new Vector3(Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    /// <summary>Not kinematic, it moves under its velocity, and under Physics.gravity when it uses gravity, every fixed step.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>No collision detection: the host delivers contacts (Engine.Trigger).</summary>
    public class Collider : Component { }

    /// <summary>Keeps its parameters; no clips play (the host sends animation events as calls).</summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
        public override string ToString() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];

        public int positionCount => points.Length;
        public void SetVertexCount(int count) => Array.Resize(ref points, count);
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        public Vector3 GetPosition(int index) => points[index];
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>
    /// Kept in a file (PLAYERPREFS_FILE, or unity3d-playerprefs in the user's config folder) on Save
    /// and when the program ends, so values last across runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d-playerprefs");
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Engine.Lines.Add((start, end, color));
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) => Engine.Gui.Add("Box " + position + " " + text);
        public static void Label(Rect position, string text) => Engine.Gui.Add("Label " + position + " " + text);
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) =>
            Engine.Assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
