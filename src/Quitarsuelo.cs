using UnityEngine;

public class Quitarsuelo : MonoBehaviour {
    
    public GameObject habitacion;
 
	// Update is called once per frame
	void Update ()
    {

        if (Input.GetButtonDown("Jump"))
        {
            // The first jump press removes this object for the rest of the scene.
            Destroy(gameObject);
        }
	
	}
}
