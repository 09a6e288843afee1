/*
 * Makes the shadow follow target every frame, with the same x and z and a height lowered by
 * OffsetY. With the default -0.25, a target at y 3 gives 2.75.
 */
using System;
using UnityEngine;
[Serializable]
public class ShadowController : MonoBehaviour
{
	public float OffsetY;
	public GameObject target;
	private GameObject player;
	public ShadowController()
	{
		OffsetY = -0.25f;
	}
	public virtual void Update()
	{
		gameObject.transform.position = target.transform.position;
		float y = (gameObject.transform.position.y + OffsetY);
		var position = gameObject.transform.position;
		position.y = y;
		gameObject.transform.position = position;
	}
}
