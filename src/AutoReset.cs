/*
 * Remembers the object's starting position and rotation in Start, registers the object with
 * LevelReset, and restores that pose whenever ResetComponent is called.
 */
using UnityEngine;

[System.Serializable]
public class AutoReset : MonoBehaviour {
	private Vector3 resetPosition;
	private Vector3 resetRotation;
	
	public void  Start ()
	{
		resetPosition = Utilities.Vector3CloneOf(transform.position);

		resetRotation = Utilities.Vector3CloneOf(transform.eulerAngles);
		
		LevelReset.instance.AddObject(gameObject);
	}
	
	
	
	public void  ResetComponent ()
	{
		transform.position = resetPosition;
		transform.eulerAngles = resetRotation;
		
		// Zeroing both velocities and sleeping the rigidbody keeps physics from carrying the
		// object away from the restored pose.
		if (rigidbody) {
			rigidbody.velocity = UnityEngine.Vector3.zero;
			rigidbody.angularVelocity = UnityEngine.Vector3.zero;
			rigidbody.Sleep();
		}
	}
}
