/*
 * Activates this object's Module when a Player-tagged collider enters, then destroys the object.
 */
using UnityEngine;

public class ModuleCollectingTester : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        GetComponent<Module>().Activate();
        Destroy(gameObject);
    }
}
