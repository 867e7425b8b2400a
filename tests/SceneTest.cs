using System;
using System.IO;
using CantDriveThis.Utils;
using Rewired;
using UnityEngine;
using Xunit;

// The stand-in host is one shared scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Captures what a test prints; after it, empties the scene and restores the log settings. </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        // xUnit makes a new instance per test, so each test reads only what it printed itself.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // The settings asset is shared, so its defaults are put back before the next test.
        Host.Clear();
        var settings = CDTEditorSettings.Get();
        settings.minimumLogLevel = Log.Level.DEBUG;
        settings.alwaysLog.Clear();
        settings.neverLog.Clear();
    }

    /// <summary> Plays frames of 1/60 s with the same input line. </summary>
    protected static void Play(int frames, string input = "")
    {
        ReInput.players.GetPlayer(0).SetInput(input);
        for (int i = 0; i < frames; i++)
        {
            // 1 / 60f divides in float; 1 / 60 would be 0 and no time would pass.
            Host.Frame(1 / 60f);
        }
    }
}
