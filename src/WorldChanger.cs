/*
 * Groups the scene changes that happen when an ability or color channel is gained. Each
 * WorldChangeAction lists objects that Initalize hides and ChangeSomething shows, and it can swap
 * the profile of a volume passed in. WorldChanger hides the objects of all six actions in Awake.
 * It has one public method per action, also shown as an inspector button, which applies that
 * action to currentPostProcessVolume.
 */
using System;
using CantDriveThis.Utils;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

[Serializable]
public class WorldChangeAction
{
    public GameObject[] objectsToEnable;
    public PostProcessProfile postProcessProfile;
    public AudioMixerSnapshot snapshotToTransitionTo;
    public float timeToReachSnapshot = 0.5f;

    public void Initalize()
    {
        foreach (var o in objectsToEnable)
        {
            // Empty array slots are skipped, so unassigned entries do not throw.
            if (o == null)
            {
                continue;
            }
            o.SetActive(false);
        }
    }

    public void ChangeSomething(PostProcessVolume postProcessVolume = null)
    {
        foreach (var o in objectsToEnable)
        {
            if (o == null)
            {
                continue;
            }
            o.SetActive(true);
        }
        
        Debug.Log(postProcessVolume + " / " +  postProcessProfile);
        
        // The volume keeps its current profile unless both a profile and a volume are given.
        if (postProcessProfile != null && postProcessVolume != null)
        {
            postProcessVolume.profile = postProcessProfile;
        }
    }
}

public class WorldChanger : MonoBehaviour
{
    [Header("Vars")]
    public PostProcessVolume currentPostProcessVolume;
    
    [Header("Events")]
    public WorldChangeAction onBackwardEnabled;
    
    public WorldChangeAction onJumpEnabled;
    
    public WorldChangeAction onDoubleJumpEnabled;
    
    public WorldChangeAction onRotateEnabled;

    public WorldChangeAction onRedChannelEnabled;
    public WorldChangeAction onGreenChannelEnabled;

    [Button]
    [FoldoutGroup("Assi")]
    void Awake()
    {
        // Hiding everything here is what lets each matching method reveal its objects later.
        onBackwardEnabled.Initalize();
        onJumpEnabled.Initalize();
        onDoubleJumpEnabled.Initalize();
        onRotateEnabled.Initalize();
        onRedChannelEnabled.Initalize();
        onGreenChannelEnabled.Initalize();
    }

    [Button]
    [FoldoutGroup("Assi")]
    public void OnRedChannelEnabled()
    {
        // Every method passes the same currentPostProcessVolume, so the last action run that has a
        // profile decides what the volume shows.
        onRedChannelEnabled.ChangeSomething(currentPostProcessVolume);
    }
    [Button]
    [FoldoutGroup("Assi")]
    public void OnGreenChannelEnabled()
    {
        onGreenChannelEnabled.ChangeSomething(currentPostProcessVolume);
    }
    [Button]
    [FoldoutGroup("Assi")]
    public void OnBackwardEnabled()
    {
        onBackwardEnabled.ChangeSomething(currentPostProcessVolume);
    }

    [Button]
    [FoldoutGroup("Assi")]
    public void OnJumpEnabled()
    {
        onJumpEnabled.ChangeSomething(currentPostProcessVolume);
    }

    [Button]
    [FoldoutGroup("Assi")]
    public void OnDoubleJumpEnabled()
    {
        onDoubleJumpEnabled.ChangeSomething(currentPostProcessVolume);
    }

    [Button]
    [FoldoutGroup("Assi")]
    public void OnRotateEnabled()
    {
        onRotateEnabled.ChangeSomething(currentPostProcessVolume);
    }
    

}
