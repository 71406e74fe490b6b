using System;
using System.IO;
using System.Linq;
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
        WWW.Host = null;
        if (withServer)
        {
            server = Stubs.StubServer.Start(0);
            WWW.Host = new Uri(server.Urls.First()).Authority;
        }
        Output = Capture(() => Program.Start(scene));
    }

    public string Output { get; private set; }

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
        foreach (GameObject g in Engine.Objects) UnityEngine.Object.DestroyImmediate(g); // OnDisable/OnDestroy, as on quit: no stale static handlers
        Engine.Reset();
        WWW.Host = null;
        if (server != null) server.StopAsync().Wait();
    }
}
