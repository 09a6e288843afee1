/*
 * Scrolls its texture sideways and pushes any rigidbody inside its trigger along its right axis.
 */
using System;
using UnityEngine;
[Serializable]
public class flachasazules : MonoBehaviour
{
	public float fuerza;
	public float offset;
	public flachasazules()
	{
		fuerza = 100;
	}
	public virtual void Update()
	{
		// The offset moves two texture widths per second and is pulled back by 1 once it reaches
		// 1.
		offset += 2 * Time.deltaTime;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		if (!(offset < 1))
		{
			offset -= 1f;
		}
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// Acceleration mode ignores mass; every object that enters must have a rigidbody.
		other.gameObject.rigidbody.AddForce(transform.right * fuerza, ForceMode.Acceleration);
	}
}
