/*
 * Entering the trigger turns the main camera's parent to targetCamera1's angles with iTween. This
 * class keeps its own static lastCamera. Awake registers PlayerRestarted as a PlayerController
 * callback, and that callback sets lastCamera back to the main camera, so a trigger that was
 * already used can tween again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraSwitcher2 : MonoBehaviour {
	
	[System.NonSerialized]
	public static Camera lastCamera;
	
	public Camera targetCamera1;
	public Camera targetCamera2;
	public float time = 4;
	
	
	private Plane plane;
	private GameObject player;
	
	
	public virtual void Awake()
	{
		if(targetCamera1)
			targetCamera1.enabled = false;
		
		if(targetCamera2)
			targetCamera2.enabled = false;
		
		plane = new Plane(transform.up, transform.position);
		player = PlayerController.instance.Target();
		PlayerController.instance.AddCallback( new Checkpoints.CallableAction(this.PlayerRestarted) );
	}
	
	
	public virtual void PlayerRestarted()
	{
		lastCamera = Camera.main;
	}
	
	
	public virtual void Start()
	{
	}
	
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject != player)
			return;
		
		SwitchCamera(targetCamera1);
	}
	
	public virtual void SwitchCamera(Camera targetCamera)
	{
		// A missing camera is ignored, and a repeat of the current target skips the tween.
		if(!targetCamera || lastCamera == targetCamera)
			return;
		
		lastCamera = targetCamera;
		
		GameObject parent = Camera.main.transform.parent.gameObject;
		
		Hashtable table = new Hashtable();
		table.Add("time", time);
		table.Add("rotation", targetCamera.transform.eulerAngles);
		
		iTween.RotateTo(parent, table);
	} 
}
