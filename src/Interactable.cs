/*
 * Lets the player activate the Module on this object while standing in its trigger. Entering and
 * leaving the trigger shows or hides the optional hint and remembers the Player2 inside. Update
 * polls the first Rewired player and, when action 3 is pressed, calls Activate if a player is
 * remembered.
 */
using Rewired;
using UnityEngine;

public class Interactable : MonoBehaviour
{
    public Transform hint;
    Player2 connectedPlayer;
    Rewired.Player rewiredPlayer;

    void Start()
    {
        if (hint != null)
        {
            hint.gameObject.SetActive(false);
        }
        rewiredPlayer = ReInput.players.GetPlayer(0);
    }

    void Update()
    {
        bool isActivated = rewiredPlayer.GetButtonDown(3);

        if (connectedPlayer != null && isActivated)
        {
            Debug.Log("YEAH");
            var module = GetComponent<Module>();
            if (module)
                module.Activate();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponent<Player2>();

        if (player)
        {
            Debug.Log("INTERACTABLE ENTER");

            if (hint != null)
            {
                hint.gameObject.SetActive(true);
            }
            connectedPlayer = player;
        }
    }

    void OnTriggerExit(Collider other)
    {
        var player = other.GetComponent<Player2>();

        if (player)
        {
            if (hint != null)
            {
                hint.gameObject.SetActive(false);
            }
            Debug.Log("INTERACTABLE EXIT");
            // Any Player2 leaving clears the slot, even if another one is still inside.
            connectedPlayer = null;
        }
    }
}
