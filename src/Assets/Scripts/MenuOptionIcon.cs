/*
 * Holds an index and a texture, taking the assigned 2x texture instead on retina screens during
 * Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuOptionIcon : MonoBehaviour
{
	public int index;

	public Texture texture;

	public Texture texture2x;

	public virtual void Awake()
	{
		if (VScreen.retina)
			texture = ((!texture2x) ? texture : texture2x);
		texture2x = null;
	}
}
