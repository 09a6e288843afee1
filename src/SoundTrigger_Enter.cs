/*
 * Plays the object's AudioSource when disparador enters its trigger, but only if the object is
 * active and the audio is enabled.
 */
using System;
using UnityEngine;
[Serializable]
public class SoundTrigger_Enter : MonoBehaviour
{
	public GameObject disparador;
	public SoundTrigger_Enter()
	{
	}
	public virtual void OnTriggerEnter(Collider other)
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
