/*
 * Persistent singleton that stores a requested level index and loads it on the next IsLevelLoaded
 * poll. After that load, polls report completion only once a one-second window has passed. Index 0
 * means no request is pending.
 */
using UnityEngine;

using Boo.Lang;

[System.Serializable]
public class LevelLoader : ScriptableObject
{
	[System.NonSerialized] public static LevelLoader instance = ScriptableObject.CreateInstance ("LevelLoader") as LevelLoader;

	
	int levelToLoad = 0;
	float fadeTime = 0;
	bool levelLoaded = false;
	int lastLoadedLevel = 0;
	
	void Awake () 
	{
		DontDestroyOnLoad (this);
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
	
	#region public interface
	
	public void LoadLevel (int level)
	{
		levelToLoad = level;
		levelLoaded = false;
	}
	
	public bool IsLevelLoaded ()
	{
		// For example, after LoadLevel(3), a poll at t=10 loads the level and returns true with
		// fadeTime set to 11; later polls return true only once t passes 11.
		if (levelToLoad != 0 && !levelLoaded) {
			fadeTime = Time.time + 1;
			
			Application.LoadLevel (levelToLoad);
			OnLevelWasLoaded (levelToLoad);
			
			return true;
		}
		
		return Time.time > fadeTime && levelLoaded;
	}
	
	public void OnLevelWasLoaded (int level)
	{
		levelLoaded = true;
		levelToLoad = 0;
		lastLoadedLevel = level;
	}
	public int LastLoadedLevel()
	{
		return lastLoadedLevel;
	}
	#endregion public interface
}
