using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{
    public Transform player;
    public bool followPlayer = true;

    Vector3 offset;

    void Start()
    {
        offset = transform.position - player.position;
    }

    void LateUpdate()
    {
        if (followPlayer)
        {
            transform.position = player.position + offset;
        }
    }
}
