/*
 * Ground pieces that break apart on contact once falling is unlocked, and snap back when the
 * player respawns. Start records the pose of this object and of each child rigidbody, and
 * subscribes Respawn to the shared respawn event. A collision frees the children and pushes them
 * with an explosion force, and Respawn restores them from the recorded poses. The unlock flag is
 * static, so calling UnlockFalling on any one instance starts the rattle on all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrokenGround : MonoBehaviour
{
    /// <summary>
    /// Static, so one unlock applies to every instance; nothing in this class clears it again.
    /// </summary>
    public static bool fallingUnlocked;
    public bool willFallOnTouch = true;
    public Transform explosionPositionTransform;
    public AudioSource rattleSource;
    public AudioSource fallAudioSource;

    public float explosionForce = 100;
    public float explosionRadius = 100;

    List<Rigidbody> rigidbodyChildren;

    List<Vector3> originalRBPositions = new List<Vector3>();
    List<Quaternion> originalRBRotations = new List<Quaternion>();
    Vector3 startPosition;
    Quaternion startRotation;

    void Start()
    {
        // Pieces that start after the unlock begin their rattle here, since UnlockFalling only
        // reaches instances that already exist when it runs.
        if (willFallOnTouch && fallingUnlocked)
        {
            rattleSource.Play();
        }
        startPosition = transform.position;
        startRotation = transform.rotation;
        Respawner.respawnEvent.AddListener(Respawn);
        // The two pose lists below are filled in the same order as this list, and Respawn pairs
        // them by index.
        rigidbodyChildren = new List<Rigidbody>(transform.GetComponentsInChildren<Rigidbody>());
        originalRBPositions = new List<Vector3>();
        originalRBRotations = new List<Quaternion>();
        foreach (Rigidbody rb in rigidbodyChildren)
        {
            originalRBPositions.Add(rb.transform.position);
            originalRBRotations.Add(rb.transform.rotation);
        }

    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (willFallOnTouch && fallingUnlocked)
        {
            // Adding a Rigidbody to this object lets the whole piece drop; Respawn destroys it
            // again.
            if (GetComponent<Rigidbody>() == null)
                gameObject.AddComponent<Rigidbody>();

            foreach (Rigidbody rb in rigidbodyChildren)
            {
                rb.isKinematic = false;
                rb.AddExplosionForce(explosionForce, explosionPositionTransform.transform.position, explosionRadius);
            }
            // Stopping before Play restarts the clip on each later contact instead of leaving it
            // running.
            if (fallAudioSource.isPlaying)
                fallAudioSource.Stop();

            fallAudioSource.Play();

        }
    }

    void Respawn()
    {
        var rigidbody = gameObject.GetComponent<Rigidbody>();

        if (rigidbody)
        {
            Destroy(rigidbody);
        }

        transform.position = startPosition;
        transform.rotation = startRotation;

        for (int i = 0; i < rigidbodyChildren.Count; i++)
        {
            rigidbodyChildren[i].isKinematic = true;

            rigidbodyChildren[i].transform.position = originalRBPositions[i];
            rigidbodyChildren[i].transform.rotation = originalRBRotations[i];

            rigidbodyChildren[i].angularVelocity = Vector3.zero;
            rigidbodyChildren[i].velocity = Vector3.zero;
        }
    }

    public void UnlockFalling()
    {
        fallingUnlocked = true;

        var brokenGrounds = FindObjectsOfType<BrokenGround>();

        foreach (var broken in brokenGrounds)
        {
            if (broken.willFallOnTouch)
            {
                broken.rattleSource.Play();
            }
        }
    }
}
