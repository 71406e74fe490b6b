using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;

/// <summary>Runs the player's own scenes and commands in this process, with a fresh profile file
/// and, when asked, the back-end stand-in on a free loopback port.</summary>
public sealed class Harness : IDisposable
{
    readonly WebApplication server;

    public Harness(string scene, bool withServer = false, bool freshProfile = true)
    {
        if (freshProfile)
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "jetstunt3d-tests", Path.GetRandomFileName(), "prefs.json");
        else
            PlayerPrefs.Reload();
        NewProcess();
        WWW.Host = null;
        if (withServer)
        {
            server = Stubs.StubServer.Start(0);
            WWW.Host = new Uri(server.Urls.First()).Authority;
        }
        Output = Capture(() => Program.Start(scene));
    }

    public string Output { get; private set; }

    /// <summary>A second start of the player on the same profile file and server; returns what it printed.</summary>
    public string Restart(string scene)
    {
        Quit();
        NewProcess();
        PlayerPrefs.Reload();
        string text = Capture(() => Program.Start(scene));
        Output += text;
        return text;
    }

    /// <summary>The game's static fields as at the first start in this process.</summary>
    static readonly Dictionary<FieldInfo, object> firstStart = typeof(GlobalVariables).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>A new player process: the game's static fields are set back as they were at first.</summary>
    static void NewProcess()
    {
        foreach (KeyValuePair<FieldInfo, object> f in firstStart) f.Key.SetValue(null, f.Value);
    }

    /// <summary>Ends the scene as the player does on exit (OnDisable, OnDestroy), so no handler of
    /// it stays on a static event into the next start.</summary>
    static void Quit()
    {
        foreach (GameObject g in Engine.Objects.Where(g => g.transform.parent == null).ToList()) UnityEngine.Object.DestroyImmediate(g);
    }

    /// <summary>Runs commands as typed; returns everything printed meanwhile.</summary>
    public string Run(params string[] commands)
    {
        string text = Capture(() => { foreach (string c in commands) Console.Write(Program.Execute(c)); });
        Output += text;
        return text;
    }

    static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { action(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    public void Dispose()
    {
        Quit();
        Engine.Reset();
        WWW.Host = null;
        if (server != null) server.StopAsync().Wait();
    }
}
