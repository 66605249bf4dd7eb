/*
 * Shows the speech bubble timeStamp seconds after the scene starts if the player already has the
 * wig, then hides it after delay; FreedomScriptFinal loads its level only once cutscene is false.
 */
using UnityEngine;

public class SpeechCutsceneStep3 : MonoBehaviour {
	
	public GameObject speachBubble;
	public float delay = 1f;
	public static bool cutscene = true;
	public float timeStamp = 1f;
	// Use this for initialization
	void Start () 
	{cutscene = true;
		speachBubble.SetActive (false);
		// Without the wig the bubble never shows and cutscene stays true.
		if(cutscene == true && speachBubble.activeSelf == false && PlayerController.hasWig == true)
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
