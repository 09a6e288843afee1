/*
 * Loads a persistent localisation table. Awake takes testLanguage or, if that is empty, the system
 * language, and falls back to defaultLanguage when no Resources text asset matches. It then parses
 * key=value lines into a Hashtable. Get returns the stored text, or the key itself when it is
 * missing, so untranslated keys show up as their key.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Strings : MonoBehaviour {
	
	[System.NonSerialized]
	public static Strings instance = null;
	public string path = "Languages/";
	public string defaultLanguage = "English";
	public string testLanguage;
	
	private Hashtable table;
	
	[System.NonSerialized]
	private static bool instantiated = false;
	
	
	public virtual void Awake()
	{
		DontDestroyOnLoad( this );
		gameObject.name = "Strings";
		
		instance = this;
		
		TextAsset asset = null;
			
		string lang = testLanguage;
		if(lang == null || lang == string.Empty)
			lang = Application.systemLanguage.ToString();
		
		asset = (TextAsset)Resources.Load(path + lang, typeof(TextAsset));
		if( asset == null)
		{
			asset = (TextAsset)Resources.Load(path + defaultLanguage, typeof(TextAsset));
			Debug.Log ("Language '" + lang + ".txt' not found in Assets/Resources/Languages " +
				"-> falling back to default language.");
		}
		else
			Debug.Log("Language '" + lang + ".txt' loaded.");
		
		table = new Hashtable();
		parseText(asset.text, lang);
	}
	
	/// <summary>
	/// Lines without '=' are skipped, and quotes around the key and value are trimmed. A key
	/// written as key@platform only replaces an entry already defined for that key, and only when
	/// the platform matches, so the plain line must come first. Plain duplicates keep the first
	/// value and are logged.
	/// </summary>
	private void parseText(string text, string language)
	{
		string[] lines = text.Split("\n"[0]);
		
		for(int i=0; i<lines.Length; ++i)
		{
			string platform = null;
			string line = lines [i];
			// The limit of 2 keeps any later '=' in the value, so a=b=c gives key a and value b=c.
			string[] kv = line.Split(new char[] {"="[0]}, 2);
			
			string key = kv [0];
			key = StringWithoutQuotes(key.Trim());
			
			if(kv.Length == 2)
			{
				string value = kv [1];
				value = StringWithoutQuotes(value.Trim());
				
				string[] key_pair = key.Split("@"[0]);
				
				if(key_pair.Length == 2)
				{
					key = key_pair [0];
					platform = key_pair [1];
					if(PlatformMatches (platform.ToLower()))
					{
						if(table.ContainsKey(key))
						{
							table [key] = value;
							Debug.Log ("Replaced key '" + key + "' for platform '" + platform + "'");
						}
					}
				}
				else if(!table.ContainsKey(key))
					table.Add (key, value);
				else
					Debug.Log ("Duplicate Key '" + key + "' in '" + 
							language + "' language file (Line " + (i + 1) + ")");
			}
		}
	}
	
	private bool PlatformMatches(string platform)
	{
		return ((platform == "mac" && Platform.mac) ||
				(platform == "ipad" && Platform.iPad) ||
				(platform == "windows" && Platform.windows) ||
				(platform == "iphone" && Platform.iPhone) ||
				(platform == "android" && Platform.android));
	}
	
	/// <summary>
	/// Strips one leading and one trailing double quote. Empty input returns null, so an empty
	/// value is stored as null.
	/// </summary>
	private string StringWithoutQuotes(string s)
	{
		if(string.IsNullOrEmpty (s))
			return null;
		
		string builder = null;
		
		
		int len = s.Length;
		if (len > 0) 
		{
		    builder = s.Clone() as string;
		 
		    if (builder.StartsWith ("\"")) 
			{
		        builder = builder.Remove (0, 1);
		    }
		 
		    len = builder.Length;
		 
		    if (len > 0 && builder.EndsWith ("\"")) 
			{
		        builder = builder.Remove (len - 1, 1);
		    }
		}
		return builder;
	}
	
	public virtual string Get(string key)
	{
		if(table.ContainsKey(key))
			return table[key] as string;
		return key;
	}
}
