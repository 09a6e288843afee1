/*
 * Pushes the target rigidbody from Mouse.delta, divided by pixels per unit with y negated, along
 * the camera's horizontal axes, adding force only while speed is below velocityLimit.
 */
using UnityEngine;

[System.Serializable]
public class BallController_Trackpad : MonoBehaviour { 
	public GameObject target;
	public float force = 1000;
	public float accelerationLimit = 0.5f;
	public float velocityLimit = 10.0f;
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
		
		
		Vector2 delta = Mouse.delta;
		float dx = delta.x / rf;
		float dy = - delta.y / rf;

		if (dx != 0 || dy != 0) {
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
		
		// Mouse.delta is cleared only after every guard passes; while dying, timed out, finished
		// or not started it is not cleared here.
		Mouse.delta.x = 0;
		Mouse.delta.y = 0;
	}
}
