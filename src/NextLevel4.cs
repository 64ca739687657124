/*
 * On the first Player collision, clears flag, plays this object's sound and loads the next scene
 * in build order once the clip ends.
 */
using UnityEngine;

public class NextLevel4 : MonoBehaviour {
    public bool flag=true;

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (flag && collision.gameObject.tag == "Player")
        {
            flag= false;
            audio.Play();
            Invoke("CargarNivel", audio.clip.length);
        }
        
    }

    void CargarNivel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
