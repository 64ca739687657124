/*
 * When a "choque" collider hits this can from below, the can reports its number to the
 * GameController and plays its sound.
 */
using UnityEngine;

public class SonidoBote : MonoBehaviour {
    public GameController gc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.name == "choque")
        {
            Vector3 targetPos = this.transform.position;
            if (targetPos.y > collision.transform.position.y)
            {
                // The number is the name's last character, so a name ending in 3 reports 3; a
                // non-digit ending makes Int32.Parse throw.
                string aux = gameObject.name.Substring(gameObject.name.Length - 1, 1);
                int bote = System.Int32.Parse(aux);
                gc.RecibeBoteGolpeado(bote);
                audio.Play();
            }
            
        }
    }
	
}
