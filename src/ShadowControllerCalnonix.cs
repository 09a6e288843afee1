/*
 * Keeps the object's own x and z and pins its height to the start height plus offsetY. A start at
 * y 2 with the default -0.55 stays at 1.45.
 */
using System;
using UnityEngine;
[Serializable]
public class ShadowControllerCalnonix : MonoBehaviour
{
	public float offsetY;
	private float y;
	public ShadowControllerCalnonix()
	{
		offsetY = -0.55f;
	}
	public virtual void Awake()
	{
		// Computed once, so later offsetY changes have no effect.
		y = (transform.position.y + offsetY);
	}
	public virtual void Update()
	{
		var position = gameObject.transform.position;
		position.y = y;
		gameObject.transform.position = position;
	}
}
