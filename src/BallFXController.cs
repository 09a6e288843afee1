/*
 * Plays the ball's sounds. Awake adds three AudioSources: one looping source shared by rolling and
 * sliding, one shared by plain and metal hits, and one for explosions. Collision callbacks drive
 * the loop from contact speed and layer; the Play methods are reached through the static instance.
 * Sources are muted when the fx preference is 1, the level timed out, or play has not started.
 */
using UnityEngine;

[System.Serializable]
public class BallFXController : MonoBehaviour {
	[System.NonSerialized]
	public static BallFXController instance;

	public AudioClip slideClip;
	public AudioClip rollClip;
	public AudioClip hitClip;
	public AudioClip metalClip;
	public AudioClip explodeClip;
	public AudioClip floorHitClip;
	public AudioClip elevateClip;
	
	public float slideThreshold1 = 0.03f;
	public float slideThreshold2 = 1.5f;
	
	/// <summary>
	/// Layer numbers matched against collided objects: SUELO_LAYER selects the roll clip and
	/// HIELO_LAYER the slide clip.
	/// </summary>
	private int SUELO_LAYER = 8;
	private int HIELO_LAYER = 10; 

	private AudioSource floorAudio;
	private AudioSource hitAudio;
	private AudioSource explodeAudio;
	
	private int hieloCount;

	private float oldv;
	private float oldav; 
	private Vector3 oldPosition;

	public void  Awake ()
	{
		instance = this;

		
		floorAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		floorAudio.volume = 0.1f;
		hitAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		hitAudio.clip = hitClip;
		explodeAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		explodeAudio.clip = explodeClip;
		explodeAudio.volume = 1.0f;
		// A pan level of 0 makes the explosion a 2D sound with no distance attenuation.
		explodeAudio.panLevel = 0;
	}

	public void  Update ()
	{
	}
	
	public void  OnCollisionEnter (Collision collision)
	{
		oldv = collision.relativeVelocity.magnitude;
		oldPosition = transform.position;
	        oldav = transform.eulerAngles.magnitude;
	}
	
	public void  OnCollisionStay (Collision collision)
	{
		// Both calls run on every contact frame; each acts only when the contact's layer equals
		// its layer number, so at most one touches floorAudio.
		ManageRollFX(collision, rollClip, SUELO_LAYER, 0.5f, 20);
		ManageRollFX(collision, slideClip, HIELO_LAYER, 1.0f, 5);
	}

	public void  OnCollisionExit (Collision collision)
	{
		if (collision.gameObject.layer == SUELO_LAYER || collision.gameObject.layer == HIELO_LAYER) {
			if (floorAudio.isPlaying) {
				floorAudio.Stop();
			}
		}
	}

	private void  ManageRollFX (Collision collision, AudioClip clip, int layerNumber, float maxVolume, float volumeDivider)
	{
		floorAudio.mute = 
		(
		 (Preferences.instance.fx == 1 || 
		  Game.instance.timedOut ||
		  !Game.instance.started)
		  ? true : false
		);
		
		float ds = collision.relativeVelocity.magnitude;
		 
		// hacemos clic, no es la má´xima velocidad de la aceleración gravitatoria...
		// esto para que si cae con mucha fuerza la bola en el plano que al botar no suene demasiado alto el sonido
		if (collision.gameObject.layer == layerNumber) {
			// Volume grows with contact speed and is capped: on ground speed 6 gives 6/20 = 0.3
			// and speed 15 gives 0.75, capped to 0.5; on ice speed 3 gives 0.6.
			float volume = ds / volumeDivider;
			volume = volume <= maxVolume ? volume : maxVolume;
			// The same clip only gets a new volume and resumes; a different clip stops the loop
			// and swaps in, since one source serves both surfaces.
			if (floorAudio.clip == clip) {
				floorAudio.volume = volume;
				if (!floorAudio.isPlaying) {
					floorAudio.Play();
				}
			}
			else {
				floorAudio.Stop();
				floorAudio.clip = clip;
		        floorAudio.volume = volume;
		        floorAudio.loop = true;
		        floorAudio.Play();
			}
			// Below 0.25 relative speed the loop stops, even if it was started just above.
			if (ds < 0.25f) {
				floorAudio.Stop();
			}
		}
	}
	
	public void  PlayHit (float volume)
	{
		hitAudio.volume = volume;
		// Setting the clip on every call lets plain and metal hits share one source; a new call
		// restarts it and cuts off a sound still playing.
		hitAudio.clip = hitClip;
		hitAudio.loop = false;
		hitAudio.mute = 
		(
		 (Preferences.instance.fx == 1 || 
		  Game.instance.timedOut ||
		  !Game.instance.started)
		  ? true : false
		);
    	hitAudio.Play();
	}
	
	public void  PlayHitMetal (float volume)
	{
		hitAudio.volume = volume;
		hitAudio.clip = metalClip;
		hitAudio.loop = false;
		hitAudio.mute = 
		(
		 (Preferences.instance.fx == 1 || 
		  Game.instance.timedOut ||
		  !Game.instance.started)
		  ? true : false
		);
    	hitAudio.Play();
	}
	
	public void  PlayFloorHit (float volume)
	{
		FXController.PlayGameFX(floorHitClip, volume);
	}
	
	public void  PlayExplosion ()
	{
		explodeAudio.mute = 
		(
		 (Preferences.instance.fx == 1 || 
		  Game.instance.timedOut ||
		  !Game.instance.started)
		  ? true : false
		);
    	explodeAudio.Play();
	}
}
