/*
 * Pushes rigidbodies that are inside its trigger along its forward axis. Enter and exit events
 * keep a list of the objects inside without duplicates, and FixedUpdate applies force to each one
 * that has a rigidbody every physics step.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class ToberaController : MonoBehaviour
{
	public float force;
	private Array objects;
	public ToberaController()
	{
		force = 40;
	}
	public virtual void Awake()
	{
		objects = new Array();
	}
	public virtual void FixedUpdate()
	{
		foreach (object obj in objects)
		{
			var g = obj as GameObject;
			
			if (g.rigidbody)
			{
				// Applied every physics step, so the push lasts as long as the object stays
				// inside.
				g.rigidbody.AddForce(transform.forward * force);
			}
		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		var index = IndexOfObject(other.gameObject);
		if (index >= 0)
		{
			objects.RemoveAt(index);
		}
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		int index = IndexOfObject(other.gameObject);
		// An object already listed is not added again.
		if (index >= 0)
		{
			return;
		}

		objects.push(other.gameObject);
	}
	/// <summary>
	/// Linear search that returns the list position, or -1 when the object is absent.
	/// </summary>
	public virtual int IndexOfObject(GameObject @object)
	{
		int i = 0;
		foreach (object o in objects)
		{
			if (RuntimeServices.EqualityOperator(o, @object))
			{
				return i;
			}
			i++;
		}
		return -1;
	}
}
