/*
 * Each time the object is enabled, plays its default animation and, if bola has a Seguirbautista,
 * sends it back to its start position.
 */
using System;
using UnityEngine;
[Serializable]
public class RestauraBola : MonoBehaviour
{
	public GameObject bola;
	public RestauraBola()
	{
	}
	public virtual void OnEnable()
	{
		animation.Play();
		if (!bola) return;

		var bolaScript = bola.GetComponent<Seguirbautista>();
		if (bolaScript) bolaScript.Reset();
	}
}
