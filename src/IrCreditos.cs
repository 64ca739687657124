using UnityEngine;

public class IrCreditos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        if(Input.GetKeyDown(KeyCode.C))
        {
            // C loads the scene named Creditos.
            Application.LoadLevel("Creditos");
        
        }
	}
}
