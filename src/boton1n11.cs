/*
 * Runs a one-shot button the player triggers: it plays railnew03anim, restarts enganche3, and
 * after half a second shows railObject's renderer. Update drives that delay from st and wait.
 * ResetState re-arms the button, hides the rail, rewinds both animations and cancels any pending
 * reveal.
 */
using System;
using UnityEngine;
[Serializable]
public class boton1n11 : MonoBehaviour
{
	public GameObject railnew03anim;
	public GameObject railObject;
	public GameObject enganche3;
	private bool yalohecho;
	private GameObject player;
	private float st;
	private bool wait;
	public boton1n11()
	{
	}
	public virtual void Awake()
	{
		player = PlayerController.instance.Target();
	}
	public virtual void Update()
	{
		if (wait)
		{
			// Half a second after the trigger, the rail becomes visible.
			float elapsedTime = (Time.time - st);
			if (elapsedTime >= 0.5f)
			{
				wait = false;
				railObject.renderer.enabled = true;
			}
		}
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != player)
		{
			return;
		}
		// yalohecho makes the button fire only once until ResetState.
		if (!yalohecho)
		{
			railnew03anim.animation.Play();
			enganche3.animation.Rewind();
			enganche3.animation.Play();
			yalohecho = true;
			st = Time.time;
			wait = true;
		}
	}
	public virtual void ResetState()
	{
		yalohecho = false;
		railObject.renderer.enabled = false;
		railnew03anim.animation.Rewind();
		enganche3.animation.Rewind();
		// Clearing wait stops a reveal that is still pending.
		wait = false;
	}
}
