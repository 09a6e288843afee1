/*
 * Hides its own renderer when the area object's collider leaves its trigger and shows it again
 * when that collider enters.
 */
using UnityEngine;

[System.Serializable]
public class RVisibilityController : MonoBehaviour {

	public GameObject area;
	
	public void OnTriggerExit (Collider other)
	{
		if (area && other == area.collider) {
			gameObject.renderer.enabled = false;
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other == area.collider) {
			gameObject.renderer.enabled = true;
		}
	}
}
