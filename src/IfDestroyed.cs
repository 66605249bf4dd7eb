using UnityEngine;

/// <summary>
/// This component has no behaviour and only marks the object it sits on.
/// </summary>
public class IfDestroyed : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

}
