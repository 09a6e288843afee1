// Art is missing: every Texture and AudioClip field left empty gets a blank placeholder, named
// after its owner and field, before the scene wakes.
using System.Reflection;
using UnityEngine;

public static class Art
{
	public static void Fill(GameObject go)
	{
		foreach (Transform child in go.transform)
			Fill(child.gameObject);
		foreach (var c in go.GetComponents(typeof(Component)))
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) != null)
						continue;
					string name = go.name + "." + f.Name;
					if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
						f.SetValue(c, new Texture2D { name = name });
					else if (f.FieldType == typeof(AudioClip))
						f.SetValue(c, new AudioClip { name = name });
				}
	}
}
