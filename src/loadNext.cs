/*
 * Loads the sorority house scene while the left mouse button is held.
 */
using UnityEngine;

public class loadNext : MonoBehaviour {
	
	void Update () {
		if(Input.GetKey (KeyCode.Mouse0))
		{Application.LoadLevel("1.Sorority House");}
	}
}
