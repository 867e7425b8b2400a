/*
 * Each LateUpdate casts a ray from this object toward camTransform, limited to the distance
 * between them. It draws a green debug line to the hit point when something blocks the path, or a
 * blue line along the full path otherwise; nothing is moved.
 */
using UnityEngine;

public class CamCollider : MonoBehaviour
{
    public Transform camTransform;

    void Start()
    {
    }

    void LateUpdate()
    {
        float magnitudeBetweenPos = (camTransform.position - transform.position).magnitude;
        Vector3 directionBetweenPos = camTransform.position - transform.position;
        if (Physics.Raycast(transform.position, directionBetweenPos, out var hitInfo, magnitudeBetweenPos))
        {
            Debug.DrawRay(transform.position, hitInfo.point - transform.position, Color.green);
        }
        else
        {
            Debug.DrawRay(transform.position, directionBetweenPos, Color.blue);
        }
    }
}
