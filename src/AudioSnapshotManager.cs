/*
 * Fades the audio mixer into the unlocked snapshot over two seconds when UnlockSound is called.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioSnapshotManager : MonoBehaviour
{
    public AudioMixerSnapshot soundLockedSnapshot;
    public AudioMixerSnapshot soundUnlockedSnapshot;

    public void UnlockSound()
    {
        soundUnlockedSnapshot.TransitionTo(2);
    }
}
