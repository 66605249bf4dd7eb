/*
 * Quits the application while the left mouse button is held.
 */
using UnityEngine;

public class exitOnClick : MonoBehaviour {

	void Update () {
		if(Input.GetKey (KeyCode.Mouse0))
		{Application.Quit();}
	}
}
