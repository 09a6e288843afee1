/*
 * Records the camera's starting offset from target. A switch start sets disableUpdate, and switch
 * completion logs the world rotation of the main camera's parent.
 */
using UnityEngine;

[System.Serializable]
public class CameraController1 : MonoBehaviour {
	
	public GameObject target = null;
	
	private Vector3 init_diff;
	private Vector3 diff;
	private bool disableUpdate = false;
	
	private float maxlen = 0.0f;
	
	public virtual void Start()
	{
		diff = transform.position - target.transform.position;
	}


	public virtual void OnCameraSwitchStart( Camera cam )
	{
		disableUpdate = true;
	}
	
	public virtual void OnCameraSwitchComplete( Camera cam )
	{
		Debug.Log ("complete");
		
		GameObject parent = Camera.main.transform.parent.gameObject;
		Debug.Log (parent.transform.rotation.eulerAngles);
	
	}
	
	public virtual void Update()
	{
		if(!disableUpdate)
		{
		}
	}
}
