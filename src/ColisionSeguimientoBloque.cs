/*
 * Toggles following on or off each time a "choque" collider hits it from below. While following,
 * and while an object named cajaMulticolor1 exists, Update sets its x to Personaje's x plus its
 * parent's x, keeping y and z.
 */
using UnityEngine;

public class ColisionSeguimientoBloque : MonoBehaviour {

    private bool activarbloque;
    private GameObject personaje;


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.name == "choque")
        {
            Vector3 targetPos = this.transform.position;
            if (targetPos.y > collision.transform.position.y)
            {
                if (activarbloque == true)
                {
                    activarbloque = false;
                }
                else
                {
                    activarbloque = true;
                }

            }

        }
    }

    void Update()
    {
        // This is looked up every frame, so personaje tracks whichever object currently bears that
        // name.
        personaje = GameObject.Find("Personaje");
        if (activarbloque == true)
        {
            Transform parent = transform.parent;
            if (GameObject.Find("cajaMulticolor1"))
            {
                Vector3 target = new Vector3(personaje.transform.position.x + parent.position.x,
                transform.position.y, transform.position.z);
               
                transform.position = target;
            }
        }


    }
}
