/*
 * Asset with five ability flags; Module switches them on and MovementAbilityStartSettings resets
 * them.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/MovementAbility", order = 1)]
public class MovementAbility : ScriptableObject
{
    public bool jump;
    public bool doubleJump;
    
    public bool forward;
    public bool backward;
    
    public bool rotate;
}
