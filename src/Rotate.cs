/*
 * Spins the object by a fixed small Euler step on all three axes every frame, not scaled by
 * Time.deltaTime.
 */
using System;
using UnityEngine;
[Serializable]
public class Rotate : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		transform.Rotate(0.073f, 0.3162f, 0.019f);
	}
}
