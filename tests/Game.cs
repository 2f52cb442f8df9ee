// Test helper: starts a scene of example/ as the program does, with fresh prefs, and keeps what it prints.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static StringWriter Output;

    /// <summary>
    /// Runs before any test touches PlayerPrefs and points PLAYERPREFS_FILE at a file named by
    /// process id in the temp folder, so test runs never share the program's prefs file or each
    /// other's.
    /// </summary>
    [ModuleInitializer]
    internal static void KeepPrefsApart() =>
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId));

    public static void Start(int scene, params (string key, int value)[] prefs)
    {
        // Wipes all prefs before setting the given ones, so no value carries over from an earlier
        // test.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Output = new StringWriter();
        // Each start gets a fresh writer, so Output and Count see only what this test's scene
        // printed.
        Console.SetOut(Output);
        Engine.Quit = false;
        Host.Start(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    public static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static bool Shown(string name) => Obj(name).activeInHierarchy;
    public static string Text(string name) => Get<Text>(name).text;
    public static GameObject Car() => Engine.Objects.Single(g => g.tag == "Cars");
    /// <summary>
    /// Splitting yields one more piece than there are matches, e.g. "a X b X" splits into three
    /// pieces, which counts 2.
    /// </summary>
    public static int Count(string text) => Output.ToString().Split(text).Length - 1;
}
