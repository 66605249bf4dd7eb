using UnityEngine;

public class WallDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// The wall is removed as soon as the barrage has been survived.
		if(PlayerController.success ==true)
		{Destroy (gameObject);}
	}
	
}
