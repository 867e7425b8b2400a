/*
 * Building blocks of the coroutine state machine: the BaseState lifecycle, attributes that
 * describe states and transitions for graph output, and enumerators that Unity coroutines can
 * yield on. A state's Run enters, then calls Update once per frame until its StateMachine queues a
 * next state or halts, and it exits only when the machine has not halted. WaitFor and WaitFor<T>
 * let a coroutine wait for a callback-style operation, and WaitOrFail logs any error that
 * operation reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CantDriveThis.Utils;
using UnityEngine;

[Serializable]
public abstract class BaseState
{
    [HideInInspector]
    public StateMachine stateMachine;

    protected bool never = false;

    public IEnumerator Run()
    {
        Debug.Log("Enter");
        yield return Enter();
        yield return WaitForStateChangeOrHalt();
        // When the machine halts, OnDestroy already calls Halt, which runs Exit, so skipping Exit
        // here avoids running it twice.
        if (!stateMachine.halted)
        {
            Log.Debug(this, "Exit");
            Exit();
        }
    }

    protected virtual void Update()
    {
    }

    protected virtual IEnumerator Enter()
    {
        yield return null;
    }

    protected virtual void Exit()
    {
    }

    /// <summary>
    /// Returns at once if a switch was queued during Enter, as IdleState does.
    /// </summary>
    protected IEnumerator WaitForStateChangeOrHalt()
    {
        while (stateMachine.nextState == null && !stateMachine.halted)
        {
            Update();
            yield return null;
        }
    }

    public void Halt()
    {
        Exit();
    }

    protected void SwitchState<T>(IEnumerator transition = null)
    {
        stateMachine.SwitchState<T>(transition);
    }

    protected T GetState<T>() where T : BaseState
    {
        return stateMachine.GetState<T>();
    }

    /// <summary>
    /// Example: a promise that calls its argument with null finishes without logging; one that
    /// passes an exception logs it under StateMachine, and the coroutine continues in both cases.
    /// </summary>
    public static IEnumerator WaitOrFail(Action<Action<Exception>> promise)
    {
        var request = new WaitFor(promise);
        yield return request;
        if (request.Error != null)
        {
            FatalError(request.Error);
        }
    }

    public static void FatalError(Exception e)
    {
        Log.Error("StateMachine", e);
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class State : Attribute
{
    public bool start;
    public bool end;
    public string comment = "";
}

/// <summary>
/// AllowMultiple lets one method declare several transitions, each drawn as its own edge by
/// StateMachine.GenerateGraph.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class Transition : Attribute
{
    public Type nextState { get; private set; }
    public string comment { get; private set; }
    public string category { get; private set; }

    public Transition(Type nextState, string comment = "", string category = "")
    {
        this.nextState = nextState;
        this.comment = comment;
        this.category = category;
    }
}

class WaitForSecondsOrUntil : IEnumerator
{
    private float end;
    private Func<bool> predicate;

    /// <summary>
    /// With seconds 2 at Time.time 10, end is 12; MoveNext returns true until the predicate holds
    /// or the time reaches 12.
    /// </summary>
    public WaitForSecondsOrUntil(float seconds, Func<bool> predicate)
    {
        this.predicate = predicate;
        end = Time.time + seconds;
    }

    public object Current 
    { 
        get { return null; }
    }

    public bool MoveNext() 
    {
        return !(predicate() || Time.time >= end);
    }

    public void Reset() 
    {}
}

class WaitFor : IEnumerator
{
    Action<Action<Exception>> promise;
    public Exception Error { get; private set; }
    bool done = false;
    bool started = false;

    public WaitFor(Action<Action<Exception>> promise)
    {
        this.promise = promise;
    }

    public object Current
    {
        get { return null; }
    }

    /// <summary>
    /// The promise starts on the first MoveNext, not in the constructor; if it calls back
    /// synchronously, that first call already returns false.
    /// </summary>
    public bool MoveNext()
    {
        if (!started)
        {
            started = true;
            promise((err) => { Error = err; done = true; });
        }
        return !done;
    }

    public void Reset()
    { }
}

class WaitFor<T> : IEnumerator
{
    Action<Action<Exception, T>> promise;
    public Exception Error { get; private set; }
    public T Result { get; private set; }
    bool done = false;
    bool started = false;

    public WaitFor(Action<Action<Exception, T>> promise)
    {
        this.promise = promise;
    }

    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        if (!started)
        {
            started = true;
            // Error and Result are set together by the single callback.
            promise((err, result) => { Error = err; Result = result; done = true; });
        }
        return !done;
    }

    public void Reset()
    { }
}
