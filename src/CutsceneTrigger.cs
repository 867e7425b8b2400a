/*
 * Any collider entering the trigger deactivates its whole root object and fires the "cutscene"
 * trigger; StartFinalCutscene fires the same trigger on a second animator.
 */
using UnityEngine;

public class CutsceneTrigger : MonoBehaviour
{
    public Animator cutsceneAnimator;
    public Animator finalCutsceneAnimator;

    void OnTriggerEnter(Collider other)
    {
        other.transform.root.gameObject.SetActive(false);
        cutsceneAnimator.SetTrigger("cutscene");
    }

    public void StartFinalCutscene()
    {
        finalCutsceneAnimator.SetTrigger("cutscene");
    }
}
