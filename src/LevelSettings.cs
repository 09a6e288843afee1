/*
 * Per-level tuning data created through New: time limits, best time, checkpoints and title. New
 * localizes the title through Strings.instance when one is given and leaves it null otherwise.
 */
using UnityEngine;

[System.Serializable]
public class LevelSettings : ScriptableObject
{
	public float maxTime = 0;
	
	// dangerTime = 10 seconds by default,
	// unless modified by each level
	public float dangerTime = 10;
	public float bestTime = 0;
	public int checkpoints = 0;
	public string title = null;
	
	
	#region public interface
	
	public static LevelSettings New (string title)
	{
		LevelSettings settings = null;
		
		settings = ScriptableObject.CreateInstance ("LevelSettings") as LevelSettings;
		
		if (!string.IsNullOrEmpty(title))
			settings.title = Strings.instance.Get (title);
		
		return settings;
	}
	#endregion public interface
}
