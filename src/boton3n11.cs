/*
 * The first time the player enters this trigger, plays the animation on the object named
 * Suelo_mov_lateral3; nothing here re-arms it.
 */
using System;
using UnityEngine;
[Serializable]
public class boton3n11 : MonoBehaviour
{
	private bool yalohecho;
	private GameObject player;
	public boton3n11()
	{
	}
	public virtual void Awake()
	{
		player = PlayerController.instance.Target();
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != player)
		{
			return;
		}
		if (!yalohecho)
		{
			// Looked up by name at trigger time, so that object must exist and be active then.
			GameObject suelo = GameObject.Find("Suelo_mov_lateral3");
			suelo.animation.Play();
			yalohecho = true;
		}
	}
}
