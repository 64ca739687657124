/*
 * Watches three boxes and, on the first physics step where all three materials are yellow, sets
 * fin, which PasarNivel reads to open the exit.
 */
using UnityEngine;

public class ControlBoxes : MonoBehaviour {

    public GameObject caja1;
    public GameObject caja2;
    public GameObject caja3;
    public bool fin;


	void FixedUpdate ()
    {

        if (!fin &&
            caja1.transform.renderer.material.color == caja2.transform.renderer.material.color  &&
            caja2.transform.renderer.material.color == caja3.transform.renderer.material.color &&
            caja1.transform.renderer.material.color == Color.yellow
                )
            {

                Debug.Log("Todas las cajas son iguales");
                // fin is never cleared here, so after this the check short-circuits on !fin.
                fin = true;
                
            }    
        
	}
}
