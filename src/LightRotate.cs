/*
 * Spins its object by a fixed angle each frame, so the speed follows the frame rate.
 */
using UnityEngine;

[System.Serializable]
public class LightRotate : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
		gameObject.transform.Rotate (0.3f, 0.21f, 0.4f);
	}
}
