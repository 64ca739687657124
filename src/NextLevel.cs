using UnityEngine;

public class NextLevel : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D collision)
    {

        // The exit counts as open only while its own renderer is hidden.
        if (collision.gameObject.tag == "Player" && !renderer.enabled)
        {
            audio.Play();
            Invoke("CargarNivel", audio.clip.length);
        }
        
    }

    void CargarNivel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
