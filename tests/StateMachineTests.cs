/*
 * Drives a demo state machine through frames of the shared scene and checks its current state, its
 * queued state and what it prints. The last two tests change the editor settings asset, which the
 * base class resets after each test.
 */
using System;
using System.Collections;
using System.Reflection;
using CantDriveThis.Utils;
using UnityEditor;
using UnityEngine;
using Xunit;

public class StateMachineTests : SceneTest
{
    /// <summary>
    /// Each test gets a fresh machine, because xUnit builds a new class instance for every test
    /// method.
    /// </summary>
    readonly StateMachine machine = new DemoScene().stateMachine;

    [Fact]
    public void CharacterEntersIdleStateThenRunsAfterFiveSeconds()
    {
        Play(1);
        Assert.IsType<IdleState>(machine.currentState);
        Assert.Contains("[ENTER]", output.ToString());
        // 310 frames of 1/60 s come to about 5.17 s, just past five seconds.
        Play(310);
        Assert.IsType<RunState>(machine.currentState);
        Assert.Contains("[StateMachine] switching state from IdleState to RunState", output.ToString());
    }

    [Fact]
    public void SecondSwitchWhileOneIsQueuedIsRefused()
    {
        Play(1);
        // This first switch is queued as nextState. The second one comes before any frame runs, so
        // it must be refused and leave RunState queued.
        machine.SwitchState<RunState>();
        machine.SwitchState<IdleState>();
        Assert.IsType<RunState>(machine.nextState);
        Assert.Contains("Error: [StateMachine] already switching to RunState", output.ToString());
    }

    [Fact]
    public void AbortedTransitionKeepsTheCurrentState()
    {
        Play(1);
        // Abort runs as the transition's coroutine and cancels it. 310 frames later the machine is
        // still idle and has nothing queued.
        machine.SwitchState<RunState>(Abort());
        Play(310);
        Assert.IsType<IdleState>(machine.currentState);
        Assert.Null(machine.nextState);
    }

    IEnumerator Abort()
    {
        machine.AbortTransition();
        yield break;
    }

    [Fact]
    public void WaitOrFailReportsAFailedPromiseAsFatal()
    {
        // No frame is played, so each outcome is expected in the output right after
        // StartCoroutine. A null error prints nothing.
        machine.StartCoroutine(BaseState.WaitOrFail(done => done(null)));
        Assert.Equal("", output.ToString());
        machine.StartCoroutine(BaseState.WaitOrFail(done => done(new Exception("boom"))));
        Assert.Contains("Error: [StateMachine] System.Exception: boom", output.ToString());
    }

    [Fact]
    public void GenerateGraphPrintsTheStatesAndTransitions()
    {
        // GenerateGraph is non-public, so the test reaches it by reflection.
        typeof(StateMachine).GetMethod("GenerateGraph", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(machine, null);
        var graph = output.ToString();
        Assert.Contains("__start -> IdleState;", graph);
        Assert.Contains("RunState [label=\"RunState\"];", graph);
        Assert.Contains("IdleState -> RunState [label=\"Go\"];", graph);
    }

    [Fact]
    public void LogPrintsFromTheMinimumLevelOfTheSettingsAssetUp()
    {
        // the asset that the editor creates at its load, as a user would configure it
        AssetDatabase.LoadAssetAtPath<CDTEditorSettings>("Assets/StateMachine/CDTEditor/CDTEditorSettings.asset")
            .minimumLogLevel = Log.Level.ERROR;
        Log.Debug("Quiet", "below");
        // With the machine as tag, the line carries its type name, and the arguments are joined:
        // "at", 1 becomes "at 1".
        Log.Error(machine, "at", 1);
        Assert.Equal("Error: [StateMachine] at 1" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void AlwaysLogPassesBelowTheMinimumButNeverLogWins()
    {
        var settings = CDTEditorSettings.Get();
        settings.minimumLogLevel = Log.Level.ERROR;
        settings.alwaysLog.Add("Chatty");
        Log.Debug("Chatty", "always");
        // The entry is added after the Debug call, so that line still prints. The Error is then
        // dropped even though it meets the minimum.
        settings.neverLog.Add("Chatty");
        Log.Error("Chatty", "never");
        Assert.Equal("[Chatty] always" + Environment.NewLine, output.ToString());
    }
}
