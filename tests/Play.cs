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

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < seconds / Engine.deltaTime; frame++) Engine.Step();
    }
}
