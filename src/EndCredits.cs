using UnityEngine;

public class EndCredits : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

        if(Input.anyKey)
        {
            // Any held key returns to the first scene in the build list.
            Application.LoadLevel(0);
        }
	}
}
