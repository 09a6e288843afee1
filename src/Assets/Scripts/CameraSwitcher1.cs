/*
 * When the player collides with or enters this object, iTween turns the main camera's parent to
 * targetCamera's rotation over time seconds. targetCamera only supplies a pose and is disabled in
 * Awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraSwitcher1 : MonoBehaviour {
	
	[System.NonSerialized]
	public static Camera lastCamera;
	
	public Camera targetCamera;
	public float time = 4;
	
	private GameObject player;
	
	
	public virtual void Awake()
	{
		targetCamera.enabled = false;
		player = PlayerController.instance.Target();
	}
	
	public virtual void Start()
	{
	}

	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject == player)
		   switchCamera();
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == player)
			switchCamera();
	}
	
	public virtual void switchCamera()
	{
		// lastCamera is static and shared by every switcher of this class, so reaching a switcher
		// for the camera already in use starts no new tween.
		if(lastCamera == targetCamera)
			return;
		
		lastCamera = targetCamera;
		
		GameObject parent = Camera.main.transform.parent.gameObject;
		
		Hashtable table = new Hashtable();
		table.Add("time", time);
		table.Add("rotation", targetCamera.transform.eulerAngles);
		
		iTween.RotateTo(parent, table);
	} 
}
