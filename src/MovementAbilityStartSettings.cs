/*
 * In Awake, copies all five flags from a template asset into the asset used at runtime. Module
 * writes straight into that runtime asset, so this makes its flags start again from the template
 * values.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class MovementAbilityStartSettings : MonoBehaviour
{
    [InlineEditor]
    public MovementAbility movementAbilityWithStartSettings;
    public MovementAbility movementAbilityToUse;

    void Awake()
    {
        movementAbilityToUse.backward = movementAbilityWithStartSettings.backward;
        movementAbilityToUse.doubleJump = movementAbilityWithStartSettings.doubleJump;
        movementAbilityToUse.forward = movementAbilityWithStartSettings.forward;
        movementAbilityToUse.jump = movementAbilityWithStartSettings.jump;
        movementAbilityToUse.rotate = movementAbilityWithStartSettings.rotate;
    }
}
