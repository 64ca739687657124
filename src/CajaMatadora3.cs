/*
 * Restarts the current level while a Player enters it as a trigger. Once it falls below y = -4 it
 * turns solid, and a Player landing on top disables Target's collider, counts a box on LevelPass3
 * and destroys it.
 */
using UnityEngine;

public class CajaMatadora3 : MonoBehaviour {

    public GameObject Target;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Application.LoadLevel(Application.loadedLevel);
        }      

    }


    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
        Vector3 target = GameObject.Find("PersonajeDefinitivo").transform.position;


            // The height compared is that of the object named PersonajeDefinitivo, not the
            // colliding object.
            if (target.y > this.transform.position.y)
            {
                Target.collider2D.enabled = false;
                GameObject.Find("CerradoDer").GetComponent<LevelPass3>().destruirCaja();
                Destroy(gameObject);
            }
        
        }
        
    
    }

    public void FixedUpdate()
    {
        if (transform.position.y < -4)
        {
            collider2D.isTrigger = false;
        }
    }
    
}
