/*
 * Reloads the current scene whenever a Player-tagged collider enters this trigger, restarting the
 * level.
 */
using UnityEngine;

public class DoorReset : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D ResetCollision)
    {
        if (ResetCollision.gameObject.tag == "Player")
        {
            Debug.Log("fail");
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
