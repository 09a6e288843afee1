/*
 * Moves the target rigidbody from mouse input when the mouse or trackpad control is selected,
 * pushing along the camera's horizontal axes and capping the ball's speed at velocityLimit.
 */
using UnityEngine;

[System.Serializable]
public class BallController_Mouse : MonoBehaviour {
	public GameObject target;
	public float force = 1000;
	public float accelerationLimit = 0.5f;
	public float velocityLimit = 10.0f;
	private int multiplier = 4;
	private Vector3 direction;
	private Rigidbody rb;
	private float rf;
	
	public void  Awake ()
	{
		rb = target.rigidbody;
		rf = VScreen.ppu;
	}
	
	public void  Update ()
	{
		if (Preferences.instance.control != (int)ComputerControls.Mouse && Preferences.instance.control != (int)ComputerControls.Trackpad) {
			return;
		}
		if (PlayerController.instance.Dying()) {
			return;
		}
		if (Game.instance.timedOut) {
			return;
		}
		if (Game.instance.levelCompleted) {
			return;
		}
		if (Game.instance.paused) {
			return;
		}
		if (!Game.instance.started) {
			return;
		}
		
		// Trackpad mode reads Mouse.delta scaled up by multiplier; mouse mode reads
		// Mouse.dragDelta with y negated. Both divide by pixels per unit first: an 8 pixel move at
		// ppu 2 gives 4, then 16 in trackpad mode.
		bool mControl = (Preferences.instance.control == (int)ComputerControls.Trackpad);
		
		Vector2 delta = (mControl) ? Mouse.delta : Mouse.dragDelta;
		float dx = delta.x / rf;
		float dy = delta.y / rf;
		
		dy *= (mControl) ? multiplier : -1;
		dx *= (mControl) ? multiplier : 1;
		
		if (dx != 0 || dy != 0) {
			if (rb.velocity.magnitude < velocityLimit) {
				float theForce = force * Time.deltaTime;
	 			Transform theCamera = Camera.main.transform;
				
	 			Vector3 forward = theCamera.TransformDirection(Vector3.forward);
	 			forward.y = 0.0f;
	 			// ClampMagnitude shortens the horizontal direction to at most accelerationLimit,
	 			// 0.5 by default, which scales down the push per unit of input.
	 			forward = Vector3.ClampMagnitude(forward, accelerationLimit);
	 			rb.AddForce(forward * theForce * dy);
	
	 			Vector3 right = theCamera.TransformDirection(Vector3.right);
	 			right.y = 0.0f;
	 			right = Vector3.ClampMagnitude(right, accelerationLimit);
	 			rb.AddForce(right * theForce * dx);

        	}
		}
		
		if (rb.velocity.magnitude > velocityLimit) {
			rb.velocity = rb.velocity.normalized * velocityLimit;
		}
		// The drag delta is consumed here so the same drag is not applied again on the next frame.
		if (!mControl) {
			Mouse.dragDelta.x = 0;
			Mouse.dragDelta.y = 0;
		}
		
		Screen.showCursor = false;
	}
}
