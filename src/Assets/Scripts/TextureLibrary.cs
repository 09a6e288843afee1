/*
 * At Awake, builds an id-to-texture table from the TextureSet on each active child. GetTexture
 * logs an error and returns null for unknown ids.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextureLibrary : MonoBehaviour {
	
	[System.NonSerialized]
	static public TextureLibrary instance = null;
	
	private Hashtable textures;
	
	public virtual void Awake()
	{
		instance = this;
		
		textures = new Hashtable();
		
		foreach (Transform child in transform)
            if (child.gameObject.activeInHierarchy)
			{
				TextureSet set = (TextureSet)child.GetComponent( typeof(TextureSet) );
                // Hashtable.Add throws on a repeated id, so child ids must be distinct.
                textures.Add (set.id, set.texture); 
			}
	}
	
	public virtual Texture GetTexture(string id)
	{
		if(!textures.ContainsKey(id))
		{
			Debug.LogError("No texture with id '" + id + "' found.");
			return null;
		}
		return textures[id] as Texture;
	}
}
