/*
 * Records the object's position at Awake, and Reset moves the object back there.
 */
using System;
using UnityEngine;
[Serializable]
public class Seguirbautista : MonoBehaviour
{
	private Vector3 startPosition;
	public Seguirbautista()
	{
		// Placeholder until Awake records the real start position.
		startPosition = new Vector3(0, 0, 0);
	}
	public virtual void Awake()
	{
		startPosition = transform.position;
	}
	public virtual void Reset()
	{
		transform.position = startPosition;
	}
}
