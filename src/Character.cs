/*
 * Starts the assigned state machine's coroutine loop when this component's Start runs.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public StateMachine stateMachine;

    void Start()
    {
        stateMachine.StartMachine();
    }
}
