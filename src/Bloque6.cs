/*
 * When a collider named "choque" hits this block from below, the block reports one destroyed box
 * to the LevelPass6 on the object named CerradoDer and then destroys itself.
 */
using UnityEngine;

public class Bloque6 : MonoBehaviour {

    public void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.collider.gameObject.name == "choque")
        {
            Vector3 targetPos = this.transform.position;
            if(targetPos.y > collision.transform.position.y)
            {
                GameObject.Find("CerradoDer").GetComponent<LevelPass6>().destruirCaja();
                Destroy(gameObject);
            }
        }


    }
}
