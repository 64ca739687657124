/*
 * Counts the boxes reported destroyed and hides CerradoDer's renderer at exactly three. A Player
 * touching this object after that plays its sound and loads the next scene when the clip ends.
 */
using UnityEngine;

public class LevelPass3 : MonoBehaviour {
    public int cajasDestruidas;
    /// <summary>
    /// flag is cleared on the first valid touch, so the load is scheduled only once.
    /// </summary>
    private bool flag =true;
    public void destruirCaja()
    {
        cajasDestruidas++;
        nivelSuperado();
    }
    public void nivelSuperado()
    {
        if (cajasDestruidas==3)
        {
            GameObject.Find("CerradoDer").renderer.enabled = false;
        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player" && cajasDestruidas ==3 && flag)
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
