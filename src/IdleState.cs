/*
 * Start state that logs on entry, waits five seconds, then queues the switch to RunState.
 */
using System.Collections;
using System.Collections.Generic;
using CantDriveThis.Utils;
using UnityEngine;


/// <summary>
/// This flag only marks the start node in the generated graph; the machine begins at
/// StateMachine.startStateIndex.
/// </summary>
[State(start = true)]
public class IdleState : BaseState
{
    protected override IEnumerator Enter()
    {
        Log.Debug("ENTER");
        yield return new WaitForSeconds(5);
        Go();
    }


    [Transition(typeof(RunState))]
    public void Go()
    {
        stateMachine.SwitchState<RunState>();
    }

}
