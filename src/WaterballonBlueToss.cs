/*
 * Launches the balloon once on spawn with a single force, up and left by default.
 */
using UnityEngine;

public class WaterballonBlueToss : MonoBehaviour {

	public float verticalForce = 600f;
	public float horizontalForce = -600f;
	// Use this for initialization
	void Start () 
	{GetComponent<Rigidbody2D>().AddForce (new Vector2 (horizontalForce, verticalForce));}
	
	void FixedUpdate () {
		
	}
}
