/*
 * Drives the scene's music AudioSource through the default, level, danger, timeout and goal clips,
 * and adds a second looping source for ambient sound in Awake. Timeout and goal music are delayed:
 * PlayTimeout and PlayGoal record a real-time start and a wait state. Update later switches the
 * clip only if the game is still timed out or completed. Configure applies the music and effects
 * preferences to both sources.
 */
using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour
{
	[System.NonSerialized] public static MusicController instance;
	
	public AudioClip defaultClip = null;
	public AudioClip levelClip = null;
	public AudioClip dangerClip = null;
	public AudioClip timeoutClip = null;
	public AudioClip goalClip = null;
	public AudioClip ambientClip = null;
	public bool menu = false;
	
	/// <summary>
	/// Real-time moment at which PlayTimeout or PlayGoal was called; Update measures the wait from
	/// it.
	/// </summary>
	float st = 0;
	MusicStates state = MusicStates.None;
	/// <summary>
	/// Set by Stop so that Pause will not restart music that Stop halted.
	/// </summary>
	bool stopped;
	
	AudioSource ambientAudio = null;
	
	void Awake ()
	{
		instance = this;
		
		// Enable ambient audio
		
		ambientAudio = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
		ambientAudio.clip = ambientClip;
		ambientAudio.loop = true;
		
		
		// Configure reads ambientAudio, so it must run after that source is created.
		Configure ();
		
		if (!levelClip)
			levelClip = gameObject.audio.clip;

		gameObject.audio.volume = 0.5f;
		PlayDefault ();
		ambientAudio.volume = 0.025f;

		if (!menu)
			ambientAudio.Play ();
	}
	
	void Update ()
	{
		// Real time is unaffected by Time.timeScale, so the wait also runs while the game is
		// paused.
		float t = Time.realtimeSinceStartup - st;
		
		switch (state) {
	
			case MusicStates.WaitDanger:
				// timeout fade in
				if (t >= 3) {
					if (Game.instance.timedOut) {
						gameObject.audio.clip = timeoutClip;
						gameObject.audio.loop = true;
						gameObject.audio.Play ();
						stopped = false;
						PlayerController.instance.StartFlyAround ();
					}
					
					// The state returns to None after the wait even if the game has left the
					// timed-out state, so a stale timeout plays nothing.
					state = MusicStates.None;
				}
				break;
				
			case MusicStates.WaitGoal:
				// goal fade in
				if (t >= 2) {
					if (Game.instance.levelCompleted) {
						gameObject.audio.clip = goalClip;
						gameObject.audio.loop = true;
						gameObject.audio.Play ();
						stopped = false;
						PlayerController.instance.StartFlyAround ();
					}
					
					state = MusicStates.None;
				}
				break;
		}
	}
	
	#region public interface
	
	public void Stop ()
	{
		gameObject.audio.Stop ();
		stopped = true;
	}
	
	public void Pause ()
	{
		if (stopped)
			return;
	
		if (gameObject.audio.isPlaying) {
			gameObject.audio.Pause ();
			if (!menu)
				ambientAudio.Pause ();
		} else {
			gameObject.audio.Play ();
			if (!menu)
				ambientAudio.Play ();
		}	
	}
	
	public void PlayDefault ()
	{
		if (gameObject.audio) {
			gameObject.audio.clip = defaultClip;
			gameObject.audio.loop = true;
			gameObject.audio.Play ();
			stopped = false;
		}
	}
	
	public void PlayLevel ()
	{
		if (gameObject.audio) {
			gameObject.audio.clip = levelClip;
			gameObject.audio.loop = true;
			gameObject.audio.Play ();
			stopped = false;
		}
	}
	
	public void PlayDanger ()
	{
		if (gameObject.audio) {
			gameObject.audio.clip = dangerClip;
			gameObject.audio.loop = false;
			gameObject.audio.Play ();
			stopped = false;
		}
	}
	
	public void PlayTimeout ()
	{
		st = Time.realtimeSinceStartup; 
		state = MusicStates.WaitDanger;
	}
	
	public void PlayGoal ()
	{	
		// Goal music starts from silence during its 2 s wait, whereas PlayTimeout leaves the
		// current clip playing during its 3 s wait.
		gameObject.audio.Stop ();
	
		st = Time.realtimeSinceStartup; 
		state = MusicStates.WaitGoal;
	}
	
	public void Configure ()
	{
		if (gameObject.audio)
			gameObject.audio.mute = Preferences.instance.music == 1;
			
		// Ambient sound is the inverse of the music. With music muted (music == 1), the ambient
		// source plays unless fx == 1; with music on, ambient is muted.
		ambientAudio.mute = !gameObject.audio.mute;
		
		if (!ambientAudio.mute)
			ambientAudio.mute = Preferences.instance.fx == 1;
	}
	
	public bool PlayingDanger ()
	{
		// Stays true after the non-looping danger clip ends, since the clip remains assigned;
		// Timer checks this so it starts the danger clip only once.
		return gameObject.audio.clip == dangerClip;
	}
	
	#endregion
	
	public void OnDestroy ()
	{
		if (gameObject.audio) {
			gameObject.audio.Stop ();
			stopped = true;
		}
	}
} // MusicController
