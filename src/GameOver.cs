/*
 * Plays this object's audio on wake, then loads scene 0 once the clip's length has elapsed.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	void Awake ()
    {
        audio.Play();
        Invoke("CargarNivel", audio.clip.length);

	}

    void CargarNivel()
    {
        Application.LoadLevel(0);
        Debug.Log("sdasdasdasda");
    }

}
