/*
 * A Player collision while the ChocarLvl2 on gc has fin set plays this object's sound once and
 * loads the next scene when the clip ends. The ChocarLvl2 reference is fetched in Start.
 */
using UnityEngine;

public class PasarNivelLvl2 : MonoBehaviour {

	private ChocarLvl2 cl2;
	public GameObject gc;
    private bool flag = true;
	void Start () {
		cl2 = gc.GetComponent<ChocarLvl2> ();
	}
	
	 void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player" && cl2.fin && collision.gameObject.tag == "Player" && flag)
        {
            audio.Play();
            Invoke("CargarNivel", audio.clip.length);
            flag = false;
        }

        
    }
    void CargarNivel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

}
