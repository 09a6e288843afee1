/*
 * Applies swipe input from VScreen.swipeDelta to the target rigidbody when the touchpad control is
 * selected, consuming the delta after each frame that passes the guards.
 */
using UnityEngine;

[System.Serializable]
public class BallController_VTouchpad : MonoBehaviour {
	
	public GameObject target;
	
	public float force = 500.0f;
	public float accelerationLimit = 0.5f;
	public float velocityLimit = 5.0f;
	
	private Vector3 direction;
	private Rigidbody rb;
	
	private float ppu;
	
	public void  Awake ()
	{
		rb = target.rigidbody;
		
		ppu = VScreen.ppu;
	}
	
	public void  Update ()
	{
		if (Preferences.instance.control != (int)MobileControls.Touchpad) {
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
		if (!Game.instance.started) {
			return;
		}
		
		Vector2 swipeDelta = VScreen.swipeDelta;
		
		// Swipe pixels become units through ppu, so 40 pixels at ppu 2 gives 20; y is negated
		// before it scales the forward push.
		float dx = swipeDelta.x / ppu;
		float dy = - swipeDelta.y / ppu;

		
		if (dx != 0 || dy != 0) {
			// Force is added only below velocityLimit; faster motion is left unchanged rather than
			// clamped.
			if (rb.velocity.magnitude < velocityLimit) {
				float theForce = force * Time.deltaTime;
	 			Transform theCamera = Camera.main.transform;
				
	 			Vector3 forward = theCamera.TransformDirection(Vector3.forward);
		        forward.y = 0.0f;
	 			forward = Vector3.ClampMagnitude(forward, accelerationLimit);
		        rb.AddForce(forward * theForce * dy);
	
	 			Vector3 right = theCamera.TransformDirection(Vector3.right);
		        right.y = 0.0f;
	 			right = Vector3.ClampMagnitude(right, accelerationLimit);
		        rb.AddForce(right * theForce * dx);

        	}
		} 
		
		// Cleared only after the guards pass, so swipes made while the game is not running are not
		// discarded here.
		VScreen.swipeDelta.x = 0;
		VScreen.swipeDelta.y = 0;
	}
}
