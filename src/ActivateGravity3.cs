/*
 * When a Player-tagged collider enters this trigger, Target's body stops being kinematic so
 * physics moves it, and Target's collider becomes a trigger.
 */
using UnityEngine;

public class ActivateGravity3 : MonoBehaviour {
    public GameObject Target;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            
            Target.rigidbody2D.isKinematic = false;
            Target.collider2D.isTrigger = true;
        }
    }
}
