/*
 * Runs the opening of a level: it moves the audio object onto the flyby camera, resets the HUD
 * timer from the level's settings, and either plays the flyby or starts at once. While the flyby
 * runs, OnGUI watches for a cancelling key, click or touch, and Update turns that into StartLevel.
 * StartLevel hands the audio object, area activation and control to the player, then disables this
 * component.
 */
using UnityEngine;

using UnityScript.Lang;

[System.Serializable]
public class LevelStart : MonoBehaviour
{
	public Camera flybyCamera = null;
	public float fadeTime = 5;
	
	bool flybyRunning = false;
	GameObject audioObject = null;
	GameObject oldParent = null;
	Rect timerButtonRect;
	bool flybyCancelled = false;

	void Awake ()
	{
		GameObject activator = null;
		
		// Only the first child of the flyby camera is taken; with no children the activator stays
		// null and is not assigned below.
		foreach (Transform child in flybyCamera.transform) {
			activator = child.gameObject;
			break;
		}
		
		audioObject = AudioController.instance.gameObject;
		// The original parent is saved so StartLevel can reactivate it.
		oldParent = audioObject.transform.parent.gameObject;
		audioObject.transform.parent = flybyCamera.gameObject.transform;
		audioObject.transform.localPosition = Vector3.zero;
		
		AreaController.Init ();
		
		if (activator)
			AreaController.activator = activator;
	}
	
	void Start ()
	{
		if (Mouse.instance)
			Mouse.instance.hideCursorOnInactivity = true;
	
		if (AreaController.activator) {
			AreaController.enableUpdate = true;
			AreaController.ShowOnlyInitialAreas ();
		}
		
		iTween.CameraFadeAdd ();
		
		iTween.CameraFadeFrom (new System.Collections.Generic.Dictionary<object, object> {
			{"time", fadeTime},
			{"amount", 0.5f}
		});
		
		if (GameStatus.instance.firstPlay)
			GameStatus.instance.SaveFirstPlay ();
			
		string levelName = Application.loadedLevelName;
		LevelSettings settings = GameSettings.instance.GetSettingsForLevel (levelName);
		
		if (HUD.instance) {
			float maxTime = settings.maxTime;
			float dangerTime = settings.dangerTime;
			
			if (HUD.instance.timer)
				HUD.instance.timer.Reset (maxTime, dangerTime);
			
			if (HUD.instance.energy)
				HUD.instance.energy.Reset ();
			
			HUD.instance.Enter ();
		}
	
		// A missing or inactive flyby camera skips the flyby entirely.
		if (flybyCamera && flybyCamera.gameObject.activeInHierarchy)
			flybyRunning = true;
		else
			StartLevel ();
		
		Game.instance.started = false;
		Teletype.instance.Print ();
		
		// Read after the timer was reset above; PlayerCancelledFlyby uses this rect so a press on
		// the timer's pause button does not count as a cancel.
		timerButtonRect = HUD.instance.timer.GetButtonRect ();
	}
	
	void Update ()
	{
		if (!flybyCamera || !flybyCamera.gameObject.activeInHierarchy)
			return;
	
		if (flybyCancelled) {
			flybyRunning = false;
			StartLevel ();
		}
	}
	
	public void OnGUI ()
	{
		if (flybyRunning && !Game.instance.paused) {
			Event current = Event.current;
			
			if (current == null)
				return;
			
			if (current.isKey) {
				// Releasing Escape or P does not cancel the flyby.
				if (current.type == EventType.KeyUp && current.keyCode != KeyCode.Escape && current.keyCode != KeyCode.P)
					flybyCancelled = true;
					
			} else if (current.isMouse) {
				if (PlayerCancelledFlyby())
					flybyCancelled = true;
					
			} else if (!Platform.computer && PlayerCancelledFlyby()) {
				// On touch platforms, any GUI event that is neither a key nor a mouse event
				// reaches here, so a fresh finger press outside the timer button cancels.
				flybyCancelled = true;
			}
		}
	}
	
	#region public interface
	
	public bool PlayerCancelledFlyby ()
	{
		return Platform.computer ? 
			!timerButtonRect.Contains (Mouse.currentPosition) :
			(VScreen.FingerJustDown () && 
			!timerButtonRect.Contains (VScreen.currentPosition));
	}
	
	public void StartLevel ()
	{
		flybyCancelled = false;
		
		// Activate player
		
		oldParent.gameObject.SetActive (true);
		
		// Turn off camera
		
		iTween.CameraFadeTo (0,0);
	
		if (flybyCamera)
			flybyCamera.gameObject.SetActive (false);
		
		audioObject.transform.parent = PlayerController.instance.Target().transform;
		audioObject.transform.localPosition = Vector3.zero;
		
		HUD.instance.SetEnterFlags (false, false, false);
		Teletype.instance.gameObject.SetActive (false);
		
		if (AreaController.activator)
			AreaController.activator.SetActive (false);
			
		AreaController.activator = PlayerController.instance.Target();
		AreaController.enableUpdate = true;
		
		Game.instance.RestartLevel ();
		
		// Disabling the component stops Update and OnGUI, so the flyby cannot be cancelled again
		// or StartLevel repeated.
		enabled = false;
	}
	#endregion public interface
}
