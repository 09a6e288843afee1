/*
 * Drives the target rigidbody from the Keyboard flags and manages two on-screen key overlays, of
 * which only the one matching the chosen control is shown. Each Update sets the overlays by game
 * phase: hidden after timeout or level end, shown but marked disabled during countdown or pause,
 * marked disabled while dying, and shown and enabled while playing.
 */
using UnityEngine;

[System.Serializable]
public class BallController_VKeys : MonoBehaviour {
	
	public GameObject frontendR;
	public GameObject frontendL;
	public GameObject target;
	public float force = 3000.0f;
	private Rigidbody rb;
	
	public void  Awake ()
	{
		rb = target.rigidbody;
		frontendL.SetActive(false);
		frontendR.SetActive(false);
	}
	
	public void  Update ()
	{
		if (PlayerController.instance.Dying()) {
			DisableFrontends();
			return;
		}
		if (Game.instance.timedOut) {
			DeactivateFrontends();
			return;
		}
		if (Game.instance.levelCompleted) {
			DeactivateFrontends();
			return;
		}
		if (!Game.instance.started) {
			if (Countdown.instance.Counting()) {
				ActivateFrontends();
				DisableFrontends();
			}
			return;
		}
		if (Game.instance.paused) {
			// los frontends están activos, se les dibuja, pero desactivados (sprite disablado)
			ActivateFrontends();
			DisableFrontends();
			return;
		}

		ActivateFrontends();
		// When the chosen control is not a left or right keys option, neither overlay is active,
		// so no force is applied.
		if (!frontendR.activeInHierarchy && !frontendL.activeInHierarchy) {
			return;
		}
		EnableFrontends();
		
		Transform theCamera = Camera.main.transform;
		Vector3 forward = theCamera.TransformDirection(0, 0, 1);
		forward.y = 0.0f;
		float theForce = force * Time.deltaTime;
		if (Keyboard.upPressed) {
			rb.AddForce(forward * theForce);
		}
		if (Keyboard.downPressed) {
			rb.AddForce(forward * -theForce);
		}
		
		Vector3 right = theCamera.TransformDirection(1, 0, 0);
		right.y = 0.0f;
		if (Keyboard.rightPressed) {
			rb.AddForce(right * theForce);
		}
		if (Keyboard.leftPressed) {
			rb.AddForce(right * -theForce);
		}
	}
	
	public void  ActivateFrontends()
	{
		frontendL.SetActive(Preferences.instance.control == (int)MobileControls.KeysL);
		frontendR.SetActive(Preferences.instance.control == (int)MobileControls.KeysR);
	}
	
	public void  DeactivateFrontends ()
	{
		frontendL.SetActive(false);
		frontendR.SetActive(false);
	}
	
	/// <summary>
	/// The enabled state lives in the tag, "0" or "1", separate from the active flag, so an overlay
	/// can stay drawn while disabled.
	/// </summary>
	public void  DisableFrontends ()
	{
		frontendL.tag = "0";
		frontendR.tag = "0";
	}
	
	public void  EnableFrontends ()
	{
		frontendL.tag = "1";
		frontendR.tag = "1";
	}
}
