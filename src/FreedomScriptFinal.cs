using UnityEngine;

public class FreedomScriptFinal : MonoBehaviour {

	public string Toload = "";  
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter2D(Collider2D other)
	{	if(other.CompareTag ("Player") && !SpeechCutsceneStep3.cutscene)
		{
			Application.LoadLevel(Toload);
		}
	}
}
