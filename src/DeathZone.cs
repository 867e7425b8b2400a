/*
 * Kills any collider tagged Player that enters, through the Respawner on that same object.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Respawner>().Die();
        }
    }
}
