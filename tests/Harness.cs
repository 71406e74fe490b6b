using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;

/// <summary>Runs the player's own scenes and commands in this process, with a fresh profile file
/// and, when asked, the back-end stand-in on a free loopback port.</summary>
public sealed class Harness : IDisposable
{
    readonly WebApplication server;
    static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

    /// <summary>Notes the game's static fields as they start, before any test runs.</summary>
    [ModuleInitializer]
    internal static void NoteStatics()
    {
        foreach (Type t in typeof(MenuSystem).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                statics[f] = f.GetValue(null);
    }

    public Harness(string scene, bool withServer = false, bool freshProfile = true, Action before = null)
    {
        if (freshProfile)
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "jetstunt3d-tests", Path.GetRandomFileName(), "prefs.json");
        else
            PlayerPrefs.Reload();
        WWW.Host = null;
        if (withServer)
        {
            server = Stubs.StubServer.Start(0);
            WWW.Host = new Uri(server.Urls.First()).Authority;
        }
        // As in a new process: the game's statics start from their initial values.
        foreach (KeyValuePair<FieldInfo, object> f in statics) f.Key.SetValue(null, f.Value);
        if (before != null) before();
        Output = Capture(() => Program.Start(scene));
    }

    public string Output { get; private set; }

    /// <summary>A second start of the player on the same profile file and server; returns what it printed.</summary>
    public string Restart(string scene)
    {
        foreach (KeyValuePair<FieldInfo, object> f in statics) f.Key.SetValue(null, f.Value);
        PlayerPrefs.Reload();
        string text = Capture(() => Program.Start(scene));
        Output += text;
        return text;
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
        Engine.Reset();
        WWW.Host = null;
        if (server != null) server.StopAsync().Wait();
    }
}
