/*
 * Pulses the goal's X and Z scale around 0.6 by up to 1/15, flattens Y to zero, and spins it 200
 * degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class GoalAnimation : MonoBehaviour
{
	float phase;
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		gameObject.transform.localScale = new Vector3(0.6f + Mathf.Sin(phase) / 15, 0, 0.6f + Mathf.Sin(phase) / 15);
		gameObject.transform.Rotate(0, 200 * Time.deltaTime, 0);
		phase += Time.deltaTime * 10;
	}
	
}
