/*
 * Destroys any object whose 2D collider leaves this trigger area.
 */
using UnityEngine;

public class DestroyByBoundry : MonoBehaviour 
{
	void OnTriggerExit2D (Collider2D other)
	{
		Destroy (other.gameObject);
	}
}
