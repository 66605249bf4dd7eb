/*
 * Shows the speech bubble once PlayerController.success is set, then hides it after delay.
 */
using UnityEngine;

public class SpeechCutsceneStep2 : MonoBehaviour {

	public GameObject speachBubble;
	public float delay = 1f;
	public static bool cutscene = true;
	public float timeStamp = 1f;
	// Use this for initialization
	void Start () 
	{cutscene = true;
		speachBubble.SetActive (false);
	}
	
	void Activate () {
				speachBubble.SetActive (true);
		}
	void Deactivate () {
				speachBubble.SetActive (false);
		}
	
	void FixedUpdate () {
		if(cutscene == true && speachBubble.activeSelf == false && PlayerController.success ==true)
				{Activate ();}
		if(speachBubble.activeSelf == true)
		{Invoke ("Deactivate", delay);
		// Clearing cutscene on the first visible step stops Activate from running again.
		cutscene = false;}
	}
	
}
