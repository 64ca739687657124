using UnityEngine;

public class CajaInvisible : MonoBehaviour {

	// Update is called once per frame
	public void Update ()
    {
        
        if (Input.GetButtonDown("Jump"))
        {
            // Every jump press hides the box. Only the renderer is turned off, so the collider
            // stays.
            renderer.enabled = false;
        }
	}
}
