using UnityEngine;

public class StartTriggerScript : MonoBehaviour {


	 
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
			// Find returns null if no object has this name, which makes the next line throw.
			GameObject table = GameObject.Find("TopTableCollider");
			BoxCollider2D TableBoxCollider = table.GetComponent<BoxCollider2D>();
			TableBoxCollider.enabled = true;

	}

	}

	/// <summary>
	/// Leaving the trigger does nothing, so the table collider stays enabled.
	/// </summary>
	public void OnTriggerExit2D(Collider2D other)
	{return;}
}
