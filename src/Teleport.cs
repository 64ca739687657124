/*
 * On the first Player collision, plays this object's sound and reloads the current scene when the
 * clip ends; flag blocks repeats.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {
    public bool flag=true;

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (flag && collision.gameObject.tag == "Player")
        {
            flag= false;
            audio.Play();
            Invoke("resetear", audio.clip.length);
        }
    }

    public void resetear()
    {
       Application.LoadLevel(Application.loadedLevel);
    }
}
