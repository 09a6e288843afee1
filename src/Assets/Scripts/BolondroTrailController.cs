/*
 * Keeps this trail object on the player target, 0.15 units below it, every frame, and registers it
 * with PlayerController as the trail.
 */
using UnityEngine;

[System.Serializable]
public class BolondroTrailController : MonoBehaviour {
	
	private float OffsetY = -0.15f;
	
	private GameObject player;
	
	public virtual void Start()
	{
		player = PlayerController.instance.Target();
		PlayerController.instance.SetTrail( gameObject );
	}

	public virtual void Update()
	{
		transform.position = player.transform.position;
		float y = transform.position.y + OffsetY;
		Vector3 p = transform.position;
		transform.position = new Vector3
		(
			p.x, y, p.z
		);
	}
}
