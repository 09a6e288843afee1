/*
 * Starts queued AudioSources one per frame, in the order they were added, so several sounds
 * requested at once begin on successive frames.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class FXPlayQueue : MonoBehaviour
{
	[NonSerialized]
	public static FXPlayQueue instance;

	private UnityScript.Lang.Array audios;

	public FXPlayQueue()
	{
	}

	public virtual void Awake()
	{
		FXPlayQueue.instance = this;
		this.audios = new UnityScript.Lang.Array();
	}

	public virtual void Update()
	{
		if (this.audios.length > 0)
		{
			UnityEngine.AudioSource audioSource = this.audios[0] as UnityEngine.AudioSource;
			audioSource.Play();
			this.audios.Shift();
		}
	}

	public virtual void AddAudioSource(UnityEngine.AudioSource a)
	{
		this.audios.push(a);
	}
}
