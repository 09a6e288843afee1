/*
 * Treats its trigger as part of a safe zone. The static count tracks how many such triggers hold
 * the player, and leaving the last one drains energy and destroys the player. Setting fall makes
 * the trigger ignored.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class DeathController : MonoBehaviour
{
	public bool fall;

	[NonSerialized]
	public static DeathController instance;

	[NonSerialized]
	public static int count;

	private GameObject character;

	public virtual void Awake()
	{
		DeathController.instance = this;
		// Every instance's Awake resets the shared count.
		DeathController.count = 0;
		this.character = PlayerController.instance.Target();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (this.fall)
		{
			return;
		}
		if (other.gameObject == this.character)
		{
			DeathController.count--;
			if (DeathController.count == 0)
			{
				if (!PlayerController.instance.Dying())
				{
					HUD.instance.energy.SetSpeed(200f);
					HUD.instance.energy.ApplyDamage(100f);
					PlayerController.instance.DestroyPlayer();
				}
				DeathController.count = 0;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (this.fall)
		{
			return;
		}
		if (other.gameObject == this.character)
		{
			DeathController.count++;
		}
	}

	public virtual void EnergyExhausted()
	{
		PlayerController.instance.DestroyPlayer();
	}
}
