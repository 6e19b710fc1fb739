using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's game in this process, through its scenes and commands, and keeps what it prints.
public abstract class GameTest
{
    protected readonly List<string> output = new List<string>();

    protected GameTest() => File.Delete("PlayerPrefs.txt");

    // A new run of the program over the saved settings; the scripts' statics start afresh too.
    protected void Launch(string scene = null, string prefs = null)
    {
        if (prefs != null) File.WriteAllText("PlayerPrefs.txt", prefs);
        foreach (var f in typeof(PlayerScript).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Engine.Output = output.Add;
        Game.Start();
        if (scene != null) Engine.Load(scene);
    }

    protected void Do(params string[] commands)
    {
        foreach (var c in commands) Game.Command(c);
        Assert.DoesNotContain(output, l => l.StartsWith("error"));
    }

    protected void WaitUntil(Func<bool> condition, float seconds = 10)
    {
        for (var i = 0; !condition(); i++)
        {
            Assert.True(i < seconds * 50, "timed out");
            Do("wait 0.02");
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static GameObject Foe(int n) => GameObject.FindWithTag("Enemy_" + n);
}
