/*
 * Runs a list of BaseState objects as a coroutine-driven state machine. Awake binds each state to
 * this machine, indexes the states by type and picks the first one from startStateIndex.
 * StartMachine launches Run, which runs the current state until a switch is queued, plays the
 * optional transition coroutine, then commits or aborts the switch. GenerateGraph prints the
 * states and their attribute-declared transitions as Graphviz DOT text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CantDriveThis;
using CantDriveThis.Utils;
using Sirenix.OdinInspector;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class StateMachine : SerializedMonoBehaviour
{
    public BaseState currentState { get; private set; }
    private void Awake()
    {
        currentState = stateList[startStateIndex];
        foreach (var state in stateList)
        {
            state.stateMachine = this;
        }

        // ToDictionary throws on duplicate types, so the list can hold only one state of each
        // class, and lookups go by exact class.
        states = stateList.ToDictionary((s) => s.GetType());
        InitStart();       
    }

    protected virtual void InitStart()
    {
    }

    public void StartMachine()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        while (currentState != null)
        {
            yield return currentState.Run();
            Log.Debug(this, "switching state from", currentState.ToString(), "to", nextState.ToString());
            // Reset before the transition runs, so only an AbortTransition call made during this
            // transition counts.
            abortTransition = false;
            if (nextTransition != null)
            {
                yield return nextTransition;
            }
            // An aborted switch leaves currentState unchanged, so the loop runs the same state
            // again from Enter.
            if (abortTransition)
            {
                Log.Debug(this, "abort transition, switch back to state", currentState.ToString());
                nextState = null;
                nextTransition = null;
            }
            else
            {
                currentState = nextState;
                nextState = null;
                nextTransition = null;
            }
        }
    }
    
    /// <summary>
    /// called by the transition coroutine, when it detects a invalid
    /// input, it can call this method to abort switching the state
    /// back to the current state.
    /// </summary>
    public void AbortTransition()
    {
        abortTransition = true;
    }

    public void SwitchState<T>(IEnumerator transition = null, bool force = false)
    {
        // Only one switch can be queued at a time: a second request is logged and dropped unless
        // force is true, in which case it replaces the queued one.
        if (nextState != null && !force)
        {
            Log.Error(this, "already switching to", nextState.ToString(), ", can't switch to",
                states[typeof(T)].ToString());
            return;
        }

        nextState = states[typeof(T)];
        nextTransition = transition;
        Log.Debug(this, "queueing state change from", currentState.ToString(), "to", nextState.ToString());
    }

    public T GetState<T>() where T : BaseState
    {
        return states[typeof(T)] as T;
    }

    void OnDestroy()
    {
        Log.Debug(this, "OnDestroy", currentState.ToString());
        nextState = null;
        nextTransition = null;
        // Setting halted ends WaitForStateChangeOrHalt and makes BaseState.Run skip its own Exit,
        // because Halt below already calls it.
        halted = true;
        if (currentState != null)
        {
            currentState.Halt();
            currentState = null;
        }
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Gigantic)]
    void GenerateGraph()
    {
        var lines = new List<string> { "digraph \"" + name + "\" {" };
        foreach (var state in stateList)
        {
            var type = state.GetType();
            var info = type.GetCustomAttribute<State>() ?? new State();
            var label = info.comment == "" ? type.Name : type.Name + "\\n" + info.comment;
            // Example: IdleState marked as start, with a Go method carrying a Transition to
            // RunState, produces an edge IdleState -> RunState labelled Go, plus an arrow from the
            // __start point.
            lines.Add("  " + type.Name + " [label=\"" + label + "\"" + (info.end ? ", shape=doublecircle" : "") + "];");
            if (info.start)
            {
                lines.Add("  __start [shape=point];");
                lines.Add("  __start -> " + type.Name + ";");
            }
            // GetMethods with no arguments returns only public methods, so transitions on
            // non-public methods are not drawn.
            foreach (var method in type.GetMethods())
            {
                foreach (var transition in method.GetCustomAttributes<Transition>())
                {
                    var parts = new[] { method.Name, transition.comment, transition.category }.Where(p => !string.IsNullOrEmpty(p));
                    lines.Add("  " + type.Name + " -> " + transition.nextState.Name + " [label=\"" + string.Join("\\n", parts) + "\"];");
                }
            }
        }
        lines.Add("}");
        Debug.Log(string.Join("\n", lines));
    }

    public int startStateIndex;

    public List<BaseState> stateList;

    Dictionary<Type, BaseState> states;

    /// <summary>
    /// Public so states can read it; while it is non-null, a switch is queued and the current
    /// state's wait loop ends.
    /// </summary>
    public BaseState nextState;
    private IEnumerator nextTransition;
    public bool halted = false;
    private bool abortTransition = false;
}
