/*
 * Blends a post-processing volume's weight toward 0 or 1 over time. Each Lerp method sets the
 * start and goal weights and restarts the timer. Update then advances the timer by lerpSpeed per
 * second and interpolates until the timer passes 1.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessAnimator : MonoBehaviour
{
    public PostProcessVolume ppVolume;
    public float lerpSpeed = 3f;

    bool lerp;
    float startWeight;
    float goalWeight;

    float timer;
    void Update()
    {
        if (!lerp)
        {
            return;
        }
        timer += Time.deltaTime * lerpSpeed;
        
        
        // With lerpSpeed 3 and a 0.1 s frame, timer reaches 0.3, so the weight sits 30% of the way
        // to the goal. Once the timer passes 1, the weight snaps to the goal and the blend stops.
        if (timer <= 1)
        {
            ppVolume.weight = Mathf.Lerp(startWeight, goalWeight, timer);
        }
        else
        {
            ppVolume.weight = goalWeight;

            lerp = false;
        }
    }

    public void LerpToZero()
    {
        startWeight = ppVolume.weight;
        goalWeight = 0;
        timer = 0;
        lerp = true;
    }

    public void LerpToOne()
    {
        startWeight = ppVolume.weight;
        goalWeight = 1;
        timer = 0;
        lerp = true;
    }

    public void LerpFromZeroToOne()
    {
        startWeight = 0;
        goalWeight = 1;
        timer = 0;
        lerp = true;
    }

    public void LerpFromOneToZero()
    {
        startWeight = 1;
        goalWeight = 0;
        timer = 0;
        lerp = true;
    }
}
