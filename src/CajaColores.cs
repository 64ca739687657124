/*
 * Cycles the box's material colour through cyan, white, green and yellow, then back to cyan, one
 * step each time a "choque" collider hits it from below; Start applies the first step.
 */
using UnityEngine;

public class CajaColores : MonoBehaviour {
    /// <summary>
    /// This is the index of the next colour to apply, from 0 to 3. With the default 0, Start shows
    /// cyan and leaves color at 1.
    /// </summary>
    public int color;
    void Start()
    {
        CambiarColor();
    }
	void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.collider.gameObject.name == "choque")
        {
            Vector3 targetPos = this.transform.position;
            if (targetPos.y > collision.transform.position.y)
            {
                CambiarColor();
            }

        }
	}

    void CambiarColor (){
        switch (color) {

            case 0:
                transform.renderer.material.color = Color.cyan;
                color++;
                break;
            case 1:
                transform.renderer.material.color = Color.white;
                color++;
                break;
            case 2:
                transform.renderer.material.color = Color.green;
                color++;
                break;
            case 3:
                transform.renderer.material.color = Color.yellow;
                // Wrapping to 0 after yellow keeps the cycle going. A value outside 0 to 3 matches
                // no case, so the colour never changes.
                color = 0;
                break;   
        }
    
    }
}
