/*
 * Exposes one method that rewinds every state of the object's legacy Animation component back to
 * its start.
 */
using UnityEngine;

[System.Serializable]
public class AnimLooper : MonoBehaviour {
	
	
	
	public void  ResetAnimation ()
	{
		animation.Rewind();
	}
}
