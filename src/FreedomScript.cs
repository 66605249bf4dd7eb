using UnityEngine;

public class FreedomScript : MonoBehaviour {


	public string Toload = "";  
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("Player"))
		{
			// Loads the scene named by Toload when the player enters the trigger.
			Application.LoadLevel(Toload);
		}
	}
}
