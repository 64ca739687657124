/*
 * Once the ControlBoxes found on gc in Start reports fin, each physics step hides CerradoDer's
 * renderer. A Player touching this object while its own renderer is hidden then plays its sound
 * once, and the next scene loads when the clip ends.
 */
using UnityEngine;

public class PasarNivel : MonoBehaviour {

	private ControlBoxes cb;
	public GameObject gc;
    private bool flag = true;
	void Start () {
		cb = gc.GetComponent <ControlBoxes> ();
	}
	
	 void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player" && cb.fin && !renderer.enabled && flag)
        {
            audio.Play();
            Invoke("CargarNivel", audio.clip.length);
            flag = false;
        }

        
    }
    void FixedUpdate() {
        if (cb.fin)
        {
            GameObject.Find("CerradoDer").renderer.enabled = false;
        }

    }
    void CargarNivel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
