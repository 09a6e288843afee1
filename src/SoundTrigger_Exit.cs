/*
 * Plays the object's AudioSource when disparador leaves its trigger, but only if the object is
 * active and the audio is enabled.
 */
using System;
using UnityEngine;
[Serializable]
public class SoundTrigger_Exit : MonoBehaviour
{
	public GameObject disparador;
	public SoundTrigger_Exit()
	{
	}
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject != disparador)
		{
			return;
		}
		if (gameObject.activeInHierarchy && gameObject.audio.enabled)
		{
			gameObject.audio.Play();
		}
	}
}
