/*
 * Each physics step, when this object is no more than 3 units left of its parent, hides
 * CerradoDer's renderer and sets fin; otherwise it shows CerradoDer and clears fin.
 */
using UnityEngine;

public class ChocarLvl2 : MonoBehaviour {
    public bool fin;
	void FixedUpdate ()
    {
        
        Debug.Log(transform.position.x - transform.parent.transform.position.x);
        if (transform.position.x - transform.parent.transform.position.x >= -3)
        {
            GameObject.Find("CerradoDer").renderer.enabled = false;
            fin = true;
        }
        else
        {
            GameObject.Find("CerradoDer").renderer.enabled = true;
            fin = false;
        }
       
    
        
	}
}
