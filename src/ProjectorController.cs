/*
 * Keeps a projector object OffsetY units above its target every frame. The target defaults to the
 * player's object, and Start registers the projector with PlayerController, so restarts and deaths
 * can show or hide it.
 */
using System;
using UnityEngine;
[Serializable]
public class ProjectorController : MonoBehaviour
{
	public float OffsetY;
	public GameObject target;
	private GameObject player;
	public ProjectorController()
	{
		OffsetY = 0.7f;
	}
	public virtual void Awake()
	{
		if (target == null)
		{
			// Needs PlayerController.instance to be set already.
			target = PlayerController.instance.Target();
		}
	}
	public virtual void Start()
	{
		PlayerController.instance.SetProjector(gameObject);
	}
	public virtual void Update()
	{
		transform.position = target.transform.position;
		float y = (transform.position.y + OffsetY);
		var position = transform.position;
		position.y = y;
		transform.position = position;
	}
}
