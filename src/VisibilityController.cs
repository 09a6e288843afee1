/*
 * Logs an error naming the object when it becomes visible or invisible to a camera while
 * linkedObject is unset; with a link set, both callbacks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class VisibilityController : MonoBehaviour {
	
	public GameObject linkedObject;
	
	public void  OnBecameVisible ()
	{
		if (linkedObject) {
			return ;
		}
		Debug.LogError("Visible Error : " + gameObject.name);
	}
	
	public void  OnBecameInvisible ()
	{
		if (linkedObject) {
			return ;
		}
		Debug.LogError("Invisible Error : " + gameObject.name);

	}
}
