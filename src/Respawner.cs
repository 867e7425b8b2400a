/*
 * Records recent ground positions under the player and puts the player back on the latest one
 * after death. FindViablePositions runs for the object's lifetime. While isAlive is true, it
 * raycasts downward, stores each hit in a ten-slot ring buffer and waits 30 frames after a hit.
 * Die stops the camera following and starts RespawnAfterTime. After respawnTime seconds, that
 * moves the player above the latest pose, restores the camera, sets isAlive and raises the static
 * respawnEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Respawner : MonoBehaviour
{
    public static UnityEvent respawnEvent = new UnityEvent();
    /// <summary>
    /// Sampling and Die both do nothing while this is false; Die clears it and RespawnAfterTime
    /// sets it again.
    /// </summary>
    public bool isAlive;
    public Pose[] viablePositions = new Pose[10];
    public LayerMask groundLayerMask;
    public float viablePositionCheckDistance = 3;
    public float respawnTime = 3;

    public Player2 player;
    public ThirdPersonCamera playerCamera;

    int framesBetweenPositions = 30;
    int posCount;
    int currPos;

    void Awake()
    {
        StartCoroutine(FindViablePositions());
        player = GetComponent<Player2>();
    }

    public void Die()
    {
        if (!isAlive)
        {
            return;
        }
        isAlive = false;
        player.cam = null;
        playerCamera.followPlayer = false;

        StartCoroutine(RespawnAfterTime(respawnTime));
    }

    IEnumerator RespawnAfterTime(float respawnTime)
    {
        yield return new WaitForSeconds(respawnTime);
        Debug.Log("respawn: " + posCount + " / " + viablePositions.Length);
        // The 2-unit lift places the player above the stored ground hit point; before any hit is
        // stored, slot 0 holds a default Pose.
        player.transform.position = viablePositions[currPos].position + new Vector3(0, 2, 0);
        player.transform.rotation = viablePositions[currPos].rotation;
        player.cam = playerCamera.transform;
        playerCamera.followPlayer = true;
        isAlive = true;
        player.GetComponent<Player2>().ResetTensor();
        respawnEvent.Invoke();
    }

    IEnumerator FindViablePositions()
    {
        while (true)
        {
            while (isAlive)
            {
                RaycastHit hit;
                Pose pose = new Pose();


                if (Physics.Raycast(transform.position, Vector3.down, out hit, viablePositionCheckDistance, groundLayerMask))
                {
                    pose.position = hit.point;
                    pose.rotation = transform.rotation;
                    viablePositions[posCount] = pose;
                    currPos = posCount;
                    posCount++;

                    // Ring buffer wrap: a hit at slot 9 sets currPos to 9 and posCount to 10,
                    // which becomes 0, so the next hit overwrites the oldest slot.
                    if (posCount > 9)
                        posCount = 0;

                    for (int i = 0; i < framesBetweenPositions; i++)
                    {
                        yield return null;
                    }
                }
                else
                {
                    yield return null;
                }
            }
            yield return null;
        }
    }

    void OnDrawGizmos()
    {
        foreach (var position in viablePositions)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(position.position, 0.25f);
        }
        
        if (posCount >= 0)
        {
            var currPosition = viablePositions[currPos];
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(currPosition.position, 0.25f);
        }
    }
}
