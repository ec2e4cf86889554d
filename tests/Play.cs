using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a fresh launch of the app: the engine's and the game's static state back to
/// its start values, PlayerPrefs in a new temporary folder, and the log captured.
/// </summary>
static class Play
{
    public static StringWriter log;
    static Dictionary<FieldInfo, object> launch;

    /// <summary>
    /// The first call records the static fields as a launch leaves them; each call puts them back,
    /// with new, empty instances in place of the stateful objects.
    /// </summary>
    public static void Fresh()
    {
        launch ??= new[] { typeof(Engine), typeof(AppController) }.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in launch)
            field.SetValue(null, value is null or string or Array or Delegate || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true));
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log = new StringWriter());
    }

    /// <summary>A launch through the host, with what <paramref name="before"/> sets saved as a previous run left it.</summary>
    public static void Launch(Action before = null)
    {
        Fresh();
        before?.Invoke();
        PlayerPrefs.Save();
        Program.Start();
    }

    /// <summary>From launch through the splash and the menu's Play into the gameplay scene.</summary>
    public static void Gameplay(Action before = null)
    {
        Launch(before);
        Run("wait 6", "tap Play", "wait 0.5");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static int Count(string logged) => log.ToString().Split(logged).Length - 1;

    /// <summary>The level of the spinner in the grid cell, or -1 when the cell is free.</summary>
    public static int Level(int cell)
    {
        Transform slot = GameObject.Find("Grid").transform.GetChild(cell);
        return slot.childCount > 1 ? slot.GetChild(1).GetComponent<SpinnerController>().spinnerId : -1;
    }

    /// <summary>Plays frames until the next payout and gives the coins it paid.</summary>
    public static int NextPayout()
    {
        int before = PrefsManager.GetTotalCoins();
        for (int frame = 0; frame < 40 && PrefsManager.GetTotalCoins() == before; frame++) Engine.Step();
        return PrefsManager.GetTotalCoins() - before;
    }
}
