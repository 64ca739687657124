using UnityEngine;

public class StartGame : MonoBehaviour {
    private string nivel = "Nivel1";
	// Use this for initialization
	void Start () {
        audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // Return starts the game at the scene Nivel1.
            Application.LoadLevel(nivel);
        }
	}
}
