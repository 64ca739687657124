/*
 * Runs a four-can order puzzle. It starts its music and disables the wall's collider after four
 * seconds. SonidoBote reports each hit can, and after the fourth hit it checks the order: a
 * correct order hides the exit's renderer, while a wrong one plays the laugh and reloads the level
 * two seconds later.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public GameObject bloque1, bloque2, bloque3, bloque4, salida;
    public AudioSource risa, puzle;

    int[] ordenBotes;
    int lastIndex;
    public GameObject pared;

	// Use this for initialization
	void Start () {
        lastIndex = 0;
        ordenBotes = new int[4];
        audio.Play();
        Invoke("BorrarPared", 4);
	}

    public void RecibeBoteGolpeado(int bote)
    {
        ordenBotes[lastIndex] = bote;
       
        if (lastIndex >=3)
        {
            
            CompruebaBotes();
        }
        else
        {
            lastIndex++;
        }        
    }

    

    void CompruebaBotes()
    {
        bool correcto = true;

        for (int i = 1; i <= 3 && correcto != false; i++)
        {
            // Each can must be exactly one more than the one before. For example, 1,2,3,4 passes,
            // while 1,3,2,4 fails at i = 1 and ends the loop.
            if (ordenBotes[i]-1 == ordenBotes[i - 1])
            {
                correcto = true;
            }
            else
            {
                correcto = false;

            }

        }
        if (correcto)
        {
            salida.renderer.enabled = false;
        }
        else
        {
            lastIndex = 0;
            risa.Play();
            Invoke("RecargarNivel", 2);
        }
    }

    void BorrarPared()
    {
        pared.collider2D.enabled = false;
    }
    void RecargarNivel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
