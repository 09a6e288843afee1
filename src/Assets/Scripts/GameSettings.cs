/*
 * Holds the fixed tuning for each level as one shared asset. Awake registers eighteen named
 * levels, each with its title key, time limit, target time and checkpoint count. The lookup
 * methods translate between 1-based level numbers, scene names and those settings. Registration
 * order is the numbering, so level n is the nth entry in levelNames. A scene name that is not
 * registered maps to the last build index, and the status code treats that index as the menu.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GameSettings : ScriptableObject
{
	/// <summary>
	/// Created in a static initializer through CreateInstance rather than loaded from a scene or an
	/// asset.
	/// </summary>
	[System.NonSerialized]
	public static GameSettings instance = GameSettings.CreateInstance("GameSettings") as GameSettings;
	
	public Hashtable levels;
	public UnityScript.Lang.Array levelNames;
	public int maxLevel;
	
	public virtual void Awake ()
	{
		levels = new Hashtable();
		levelNames = new UnityScript.Lang.Array();
		AddLevelSettings("Nivel1",Level1());
		AddLevelSettings("Nivel2",Level2());
		AddLevelSettings("Nivel3",Level3());
		AddLevelSettings("Nivel4",Level4());
		AddLevelSettings("Nivel5",Level5());
		AddLevelSettings("Nivel6",Level6());
		AddLevelSettings("Nivel7",Level7());
		AddLevelSettings("Nivel8",Level8());
		AddLevelSettings("Nivel9",Level9());
		AddLevelSettings("Nivel10",Level10());
		AddLevelSettings("Nivel11",Level11());
		AddLevelSettings("Nivel12",Level12());
		AddLevelSettings("Nivel13",Level13());
		AddLevelSettings("Nivel14",Level14());
		AddLevelSettings("Nivel15",Level15());
		AddLevelSettings("Nivel16",Level16());
		AddLevelSettings("Nivel17",Level17());
		AddLevelSettings("Nivel18",Level18());
	}
	
	/// <summary>
	/// Keeps levelNames, levels and maxLevel in step: a name's position plus one is its level
	/// number, and maxLevel equals the number of names added. A repeated name makes Hashtable.Add
	/// throw, but only after the name has already been pushed.
	/// </summary>
	void AddLevelSettings (string levelName, LevelSettings settings)
	{
		levelNames.push(levelName);
		levels.Add(levelName, settings);
		maxLevel++;
	}
	
	public virtual string GetNameForLevelNumber (int levelNumber)
	{
		// Level numbers start at 1, so level 1 reads index 0.
		int index = levelNumber - 1;
		return levelNames[index] as string;
	}
	
	public virtual int GetNumberForLevelName (string levelName)
	{
		// A linear search, e.g. "Nivel3" sits at index 2 and returns 3.
		for (int i = 0; i < levelNames.length; i++) {
			string name = levelNames[i] as string;
			if (levelName == name) {
				return i + 1;
			}
		}
		// A name that is not found, such as a menu scene, returns the last build index instead of
		// failing.
		return Application.levelCount - 1;
	}
	
	public virtual int GetNextLevelNumber ()
	{
		int n = GetNumberForLevelName(Application.loadedLevelName);
		// Gives the number after the loaded level, e.g. 4 while "Nivel3" is loaded; from "Nivel18"
		// it gives 19, which is past maxLevel.
		return n <= 0 ? 0 : n + 1;
	}
	
	public virtual LevelSettings GetSettingsForCurrentLevel ()
	{
		return GetSettingsForLevel(Application.loadedLevelName);
	}
	
	public virtual LevelSettings GetSettingsForLevel (string levelName)
	{
		// Hashtable indexing yields null for an unknown name, and the as-cast passes that null on
		// to the caller.
		return levels[levelName] as LevelSettings;
	}
	
	public virtual LevelSettings GetSettingsForLevel (int levelNumber)
	{
		string levelName = GetNameForLevelNumber(levelNumber);
		return GetSettingsForLevel(levelName);
	}
		
	/// <summary>
	/// maxTime is also the time written into a fresh save for the level. A stored record earns a
	/// crown only if its time is at most bestTime with exactly this many checkpoints. Both values
	/// are compared with times taken from the HUD timer.
	/// </summary>
	LevelSettings Level1 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL1_TITLE");
		settings.maxTime = 60;
		settings.bestTime = 30;
		settings.checkpoints = 2;
		return settings;
	}
	
	LevelSettings Level2 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL2_TITLE");
		settings.maxTime = 78;
		settings.bestTime = 36;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level3 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL3_TITLE");
		settings.maxTime = 96;
		settings.bestTime = 42;
		settings.checkpoints = 2;
		return settings;
	}
	
	LevelSettings Level4 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL4_TITLE");
		settings.maxTime = 70;
		settings.bestTime = 50;
		settings.checkpoints = 2;
		return settings;
	}
	
	LevelSettings Level5 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL5_TITLE");
		settings.maxTime = 94;
		settings.bestTime = 74;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level6 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL6_TITLE");
		settings.maxTime = 83;
		settings.bestTime = 63;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level7 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL7_TITLE");
		settings.maxTime = 78;
		settings.bestTime = 63;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level8 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL8_TITLE");
		settings.maxTime = 72;
		settings.bestTime = 57;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level9 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL9_TITLE");
		settings.maxTime = 85;
		settings.bestTime = 70;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level10 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL10_TITLE");
		settings.maxTime = 84;
		settings.bestTime = 69;
		settings.checkpoints = 2;
		return settings;
	}
	
	LevelSettings Level11 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL11_TITLE");
		settings.maxTime = 82;
		settings.bestTime = 67;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level12 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL12_TITLE");
		settings.maxTime = 100;
		settings.bestTime = 85;
		settings.checkpoints = 5;
		return settings;
	}
	
	LevelSettings Level13 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL13_TITLE");
		settings.maxTime = 73;
		settings.bestTime = 58;
		settings.checkpoints = 3;
		return settings;
	}
	
	LevelSettings Level14 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL14_TITLE");
		settings.maxTime = 136;
		settings.bestTime = 121;
		settings.checkpoints = 5;
		return settings;
	}
	
	LevelSettings Level15 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL15_TITLE");
		settings.maxTime = 102;
		settings.bestTime = 87;
		settings.checkpoints = 5;
		return settings;
	}
	
	LevelSettings Level16 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL16_TITLE");
		settings.maxTime = 109;
		settings.bestTime = 99;
		settings.checkpoints = 4;
		return settings;
	}
	
	LevelSettings Level17 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL17_TITLE");
		settings.maxTime = 145;
		settings.bestTime = 135;
		settings.checkpoints = 4;
		return settings;
	}
	
	LevelSettings Level18 ()
	{
		LevelSettings settings = LevelSettings.New("LEVEL18_TITLE");
		settings.maxTime = 185;
		settings.bestTime = 175;
		settings.checkpoints = 5;
		return settings;
	}
}
