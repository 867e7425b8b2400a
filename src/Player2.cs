using Rewired;
using UnityEngine;

public class Player2 : MonoBehaviour
{
    public MovementAbility movementAbility;
    public Transform cam;

    public float speed = 5;
    public float turnSpeed = 90;
    public float jumpSpeed = 5;
    public float groundCheckDistance = 1.05f;

    Rigidbody body;
    Rewired.Player rewiredPlayer;
    bool doubleJumped;

    void Start()
    {
        body = GetComponent<Rigidbody>();
        rewiredPlayer = ReInput.players.GetPlayer(0);
    }

    void Update()
    {
        if (cam == null)
        {
            return;
        }
        bool grounded = Physics.Raycast(transform.position, Vector3.down, out _, groundCheckDistance);
        if (grounded)
        {
            doubleJumped = false;
        }

        if (movementAbility.rotate)
        {
            transform.rotation *= Quaternion.AngleAxis(rewiredPlayer.GetAxis(0) * turnSpeed * Time.deltaTime, Vector3.up);
        }

        float move = rewiredPlayer.GetAxis(1);
        if ((move > 0 && !movementAbility.forward) || (move < 0 && !movementAbility.backward))
        {
            move = 0;
        }
        body.velocity = transform.forward * (move * speed) + Vector3.up * body.velocity.y;

        if (rewiredPlayer.GetButtonDown(2) && movementAbility.jump && (grounded || (movementAbility.doubleJump && !doubleJumped)))
        {
            doubleJumped = !grounded;
            body.velocity += Vector3.up * jumpSpeed;
        }
    }

    public void ResetTensor()
    {
        body.ResetInertiaTensor();
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }
}
