/*
 * Grants one movement ability when activated. Activate sets that ability's flag on the shared
 * MovementAbility asset, clears any child text, plays the activation clip and invokes
 * onActivation. Interactable and ModuleCollectingTester call Activate, which needs Start to have
 * created the AudioSource first.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Module : MonoBehaviour
{
    [Header("Ability Stuff")]
    [AssetsOnly] public MovementAbility movementAbilityAsset;
    public Abilities movementAbilityToGain;

    [Header("World Changing Callbacks")]
    public UnityEvent onActivation;

    AudioSource audioSource;
    public AudioClip activationClip;

    void Start()
    {
        // The AudioSource is created at runtime, so activationClip is the only sound setting taken
        // from the inspector.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = activationClip;
    }

    public void Activate()
    {
        var text = GetComponentInChildren<Text>();

        if (text)
        {
            text.text = "";
        }
        switch (movementAbilityToGain)
        {
            case Abilities.Jump:
                // Because this writes to the asset, every component holding the same
                // MovementAbility sees the new ability at once.
                movementAbilityAsset.jump = true;
                break;
            case Abilities.DoubleJump:
                movementAbilityAsset.doubleJump = true;
                break;
            case Abilities.Forward:
                movementAbilityAsset.forward = true;
                break;
            case Abilities.Backward:
                movementAbilityAsset.backward = true;
                break;
            case Abilities.Rotate:
                movementAbilityAsset.rotate = true;
                break;
            case Abilities.None:
            default:
                break;
        }
        audioSource.Play();

        onActivation.Invoke();
    }
}
