/*
 * Shows a speech bubble timeStamp seconds after the scene starts, then hides it delay seconds
 * later.
 */
using UnityEngine;

public class SpeechCutscene : MonoBehaviour {

	public GameObject speachBubble;
	public float delay = 1f;
	public static bool cutscene = true;
	public float timeStamp = 1f;
	// Use this for initialization
	void Start () 
	{cutscene = true;
		speachBubble.SetActive (false);

		if(cutscene == true && speachBubble.activeSelf == false)
		{Invoke ("Activate", timeStamp);}
	}
	
	void Activate () {
		speachBubble.SetActive (true);
	}
	void Deactivate () {
				speachBubble.SetActive (false);

		}

	void FixedUpdate () {
		if(speachBubble.activeSelf == true)
		{Invoke ("Deactivate", delay);
			cutscene = false;}
}

}
