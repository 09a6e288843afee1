/*
 * Keeps a static list of AudioSources so that sound effects can be muted, paused and resumed
 * together, and offers two static ways to play clips. Each instance registers its own AudioSource
 * in Awake. When the player enters its trigger while a game is running, it plays that source
 * either once or on every entry. A Preferences fx value of 1 means muted throughout. The list is
 * shared across scenes and instances, and ConfigureAll is the only method that drops destroyed
 * entries.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class FXController : MonoBehaviour
{
	public bool playOnFirstTrigger;

	public bool playOnEveryTrigger;

	private bool playedOnFirstTrigger;

	private GameObject player;

	[NonSerialized]
	public static UnityEngine.AudioSource gamefxAudio;

	[NonSerialized]
	public static UnityEngine.AudioSource fxAudio;

	[NonSerialized]
	public static UnityScript.Lang.Array sources = new UnityScript.Lang.Array();

	[NonSerialized]
	public static UnityScript.Lang.Array playQueue = new UnityScript.Lang.Array();

	public virtual void Awake()
	{
		if (PlayerController.instance)
		{
			this.player = PlayerController.instance.Target();
		}
		if (this.gameObject.audio)
		{
			FXController.sources.push(this.gameObject.audio);
			this.gameObject.audio.mute = (Preferences.instance.fx == 1);
		}
	}

	public virtual void Start()
	{
		if (LevelReset.instance)
		{
			LevelReset.instance.AddObject(this.gameObject);
		}
	}

	public static void PlayGameFX(AudioClip clip, float volume)
	{
		// A single hidden source is created on first use and then reused, so each call restarts it
		// and cuts off the previous clip. It is in sources, so global mute and pause reach it.
		if (!FXController.gamefxAudio)
		{
			GameObject gameObject = new GameObject("One shot audio");
			gameObject.hideFlags = HideFlags.HideInHierarchy;
			FXController.gamefxAudio = ((UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource)));
			FXController.sources.push(FXController.gamefxAudio);
		}
		FXController.gamefxAudio.mute = ((Preferences.instance.fx != 1) ? ((!Game.instance.timedOut) ? ((Game.instance.started) ? false : true) : true) : true);
		FXController.gamefxAudio.clip = clip;
		FXController.gamefxAudio.volume = volume;
		FXController.gamefxAudio.minDistance = 10f;
		FXController.gamefxAudio.Play();
	}

	public static void PlayGameFX(AudioClip clip)
	{
		FXController.PlayGameFX(clip, 1f);
	}

	public static void PlayFX(AudioClip clip)
	{
		// Each call makes its own hidden 2D source, destroyed after the clip length or at once for
		// a null clip. It is not added to sources, so MuteAll and PauseAll do not reach it.
		GameObject gameObject = new GameObject("One shot audio");
		gameObject.hideFlags = HideFlags.HideInHierarchy;
		UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		audioSource.clip = clip;
		audioSource.volume = 1f;
		audioSource.minDistance = 10f;
		audioSource.mute = (Preferences.instance.fx == 1);
		audioSource.panLevel = 0f;
		audioSource.Play();
		UnityEngine.Object.Destroy(gameObject, clip ? clip.length : 0f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != this.player)
		{
			return;
		}
		if (this.playOnFirstTrigger && !this.playedOnFirstTrigger)
		{
			if (Game.instance.started && !Game.instance.timedOut && this.gameObject.audio)
			{
				this.gameObject.audio.Play();
			}
			// Set even when the sound was skipped because the game had not started, so the first
			// entry is spent either way.
			this.playedOnFirstTrigger = true;
		}
		else if (this.playOnEveryTrigger && Game.instance.started && !Game.instance.timedOut && !Game.instance.levelCompleted && this.gameObject.audio)
		{
			this.gameObject.audio.Play();
		}
	}

	public virtual void OnDestroy()
	{
		if (this.gameObject.audio)
		{
			this.gameObject.audio.Stop();
		}
	}

	public static void ConfigureAll()
	{
		for (int i = 0; i < FXController.sources.length; i++)
		{
			UnityEngine.AudioSource audioSource = FXController.sources[i] as UnityEngine.AudioSource;
			if (audioSource)
			{
				audioSource.mute = (Preferences.instance.fx == 1);
			}
			else
			{
				// A destroyed source compares false. Removing it shifts the rest down, so i steps
				// back to check the moved entry.
				FXController.sources.RemoveAt(i);
				i--;
			}
		}
	}

	public static void MuteAll()
	{
		for (int i = 0; i < FXController.sources.length; i++)
		{
			UnityEngine.AudioSource audioSource = FXController.sources[i] as UnityEngine.AudioSource;
			if (audioSource)
			{
				audioSource.mute = true;
			}
		}
	}

	public static void UnMuteAll()
	{
		for (int i = 0; i < FXController.sources.length; i++)
		{
			UnityEngine.AudioSource audioSource = FXController.sources[i] as UnityEngine.AudioSource;
			if (audioSource)
			{
				audioSource.mute = (Preferences.instance.fx == 1);
			}
		}
	}

	public static void PauseAll()
	{
		for (int i = 0; i < FXController.sources.length; i++)
		{
			UnityEngine.AudioSource audioSource = FXController.sources[i] as UnityEngine.AudioSource;
			if (audioSource && audioSource.isPlaying)
			{
				audioSource.Pause();
				// ignoreListenerVolume marks the sources this call paused, so PlayAll restarts
				// only those and clears the mark.
				audioSource.ignoreListenerVolume = true;
			}
		}
	}

	public static void PlayAll()
	{
		for (int i = 0; i < FXController.sources.length; i++)
		{
			UnityEngine.AudioSource audioSource = FXController.sources[i] as UnityEngine.AudioSource;
			if (audioSource && audioSource.ignoreListenerVolume)
			{
				audioSource.Play();
				audioSource.ignoreListenerVolume = false;
			}
		}
	}

	public virtual void ResetState()
	{
		this.playedOnFirstTrigger = false;
	}

	public virtual void AddAudioSource(UnityEngine.AudioSource a)
	{
		FXController.sources.push(a);
	}
}
