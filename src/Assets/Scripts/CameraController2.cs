/*
 * Builds a rig for this camera: Awake creates a CamRef object at the player with the camera's
 * rotation, parents the camera to it and hides the camera object. LateUpdate moves the rig onto
 * the player unless PlayerController reports dying, so the rig stays put during death. OnDestroy
 * removes the rig.
 */
using UnityEngine;

[System.Serializable]
public class CameraController2 : MonoBehaviour {
	
	[System.NonSerialized]
	public static CameraController2 instance = null;
	
	private GameObject reference = null;
	private GameObject player;
	
	private Camera cam;
	
	public virtual void Awake()
	{
		instance = this;
			
		reference = new GameObject("CamRef");
		reference.transform.eulerAngles = this.gameObject.transform.eulerAngles;
		
		player = PlayerController.instance.Target();
		reference.transform.position = player.transform.position;
		transform.parent = reference.transform;
		
		gameObject.SetActive(false);
				
		cam = this.gameObject.GetComponent(typeof(Camera)) as Camera;
	}
	
	public virtual void Start()
	{
	}

	
	public virtual GameObject CamRef()
	{
		return reference;
	}
	
	
	public virtual Camera Cam()
	{
		return cam;
	}


	public virtual void LateUpdate()
	{
		if( !PlayerController.instance.Dying() )
		{
			reference.transform.position = player.transform.position;
		}
	}
	
	public virtual void OnDestroy()
	{
		Destroy(reference);
	}
}
