using UnityEngine;

public class NextLevel : MonoBehaviour {
    private bool flag = true;

    void OnCollisionEnter2D(Collision2D collision)
    {

        // The exit counts as open only while its own renderer is hidden. flag stops repeated loads.
        if (collision.gameObject.tag == "Player" && !renderer.enabled && flag)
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
