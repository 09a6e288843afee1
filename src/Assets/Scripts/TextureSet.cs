/*
 * On retina displays, swaps in texture2x when it is assigned, then drops the texture2x reference.
 */
using UnityEngine;

[System.Serializable]
public class TextureSet : MonoBehaviour {
	
	public string id;
	public Texture texture;
	public Texture texture2x;
	
	public virtual void Awake()
	{
		if(VScreen.retina)
			texture = (texture2x == null) ? texture : texture2x;
		
		texture2x = null;
	}
}
