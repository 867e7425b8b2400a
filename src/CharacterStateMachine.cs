/*
 * Start and Update have empty bodies, so this component does nothing when attached.
 */
using UnityEngine;

public class CharacterStateMachine : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }


}
