/*
 * Keeps the player's progress for every level and persists it in PlayerPrefs as one encrypted
 * string. Awake reads that string, or builds a default one, then decrypts it, sets currentLevel
 * and slices out one LevelStatus per level. Save writes the data back in the same layout. During
 * play, currentStatus collects the run in progress; UpdateCurrentLevelStatus merges it into the
 * stored record, and UnlockNextLevel and UpdateCrowns turn records into unlocks.
 * GameSettings.instance must already hold its levels, since maxLevel and the settings drive both
 * the layout and the unlock rules.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameStatus : ScriptableObject
{
	[System.NonSerialized]
	public static GameStatus instance = GameStatus.CreateInstance("GameStatus") as GameStatus;
	
	public int currentLevel;
	public UnityScript.Lang.Array levels;
	public LevelStatus currentStatus;
	public float oldBestTime;
	public int crownsLeft;
	public bool firstPlay;
	
	string dataKey = "data";
	Hashtable encryptDict;
	Hashtable decryptDict;
	string firstPlayKey = "firstplay";
	int menuLevel;
	
	public virtual void Awake ()
	{
		DontDestroyOnLoad(this);	
		// The last scene in the build. GetNumberForLevelName returns this index for any
		// unregistered scene, so such scenes count as the menu.
		menuLevel = Application.levelCount - 1;
		firstPlay = PlayerPrefs.GetString(firstPlayKey, "Y") == "Y";
		InitEncryptDict();
		decryptDict = Crypto.CreateA1DecryptDict(encryptDict);
		int loadedLevelNumber = GameSettings.instance.GetNumberForLevelName(Application.loadedLevelName);
		bool isMenu = loadedLevelNumber == menuLevel;
		string defaultData = string.Empty;
		// The saved layout is a 4-digit current level followed by 20 characters per level in level
		// order; the default data starts at level 1.
		defaultData = defaultData + EncodeUInt(1);
		defaultData = defaultData + DefaultLevelStatuses();
		defaultData = Crypto.A1Encrypt(defaultData, encryptDict);
		string data = PlayerPrefs.GetString(dataKey, defaultData);
		// A string whose first character is "0" is used as plain text, and anything else goes
		// through A1Decrypt with the reverse table.
		if (data.Substring(0,1) != "0") data = Crypto.A1Decrypt(data, decryptDict);
		// Inside a level, that level's own number wins; from the menu, the saved current level is
		// restored.
		currentLevel = !isMenu ? loadedLevelNumber : GetInt(data, 0);
		levels = new UnityScript.Lang.Array();
		int maxLevel = GameSettings.instance.maxLevel;
		for (int i = 0; i < maxLevel; i++)
		{
			// Record i starts after the 4-character header, e.g. level 3 (i = 2) spans characters
			// 44 to 63.
			string s = data.Substring(4 + i * 20, 20);
			levels.push(LevelStatus.New(s));
		}
		currentStatus = LevelStatus.New();
		UpdateCrowns();
		// Saving right away stores the default data on a first run, plus any unlock made by
		// UpdateCrowns.
		Save();
	}
	
	void InitEncryptDict ()
	{
		encryptDict = new Hashtable();
		encryptDict.Add("0", "qwertyTYUIOPLKJ");
		encryptDict.Add("1", "uiop*");
		encryptDict.Add("2", "asdfg");
		encryptDict.Add("3", "hjklç");
		encryptDict.Add("4", "zxcvb");
		encryptDict.Add("5", "nm,.-");
		encryptDict.Add("6", "12345");
		encryptDict.Add("7", "67890");
		encryptDict.Add("8", "QAWSD");
		encryptDict.Add("9", "EXCR=");
	}
	
	string DefaultLevelStatuses ()
	{
		string defaultData = string.Empty;
		
		// Level 1's record differs from the others only in its second four-digit field, "0000"
		// instead of "0001". Each record must total 20 characters to match the slicing in Awake,
		// so the encoded maxTime has to fill the last eight. As a result, a level's initial stored
		// time is its maxTime.
		LevelSettings settings = GameSettings.instance.GetSettingsForLevel(1);
		defaultData = defaultData + "0000";
		defaultData = defaultData + "0000";
		defaultData = defaultData + "0000";
		defaultData = defaultData + Utilities.EncodeUFloatAsString(settings.maxTime);

		for (int i = 0; i < GameSettings.instance.maxLevel - 1; i++)
		{
			settings = GameSettings.instance.GetSettingsForLevel(i + 2);
			defaultData = defaultData + "0000";
			defaultData = defaultData + "0001";
			defaultData = defaultData + "0000";
			defaultData = defaultData + Utilities.EncodeUFloatAsString(settings.maxTime);
		}
		return defaultData;
	}
	
	string EncodeUInt (int i)
	{
		// Zero-pads to four digits, e.g. 7 becomes "0007". A value over 9999 stays longer and
		// shifts every later offset.
		return (string.Empty + i).PadLeft(4, "0"[0]);
	}
	
	int GetInt (string data, int index)
	{
		string s = data.Substring(index * 4, 4);
		return UnityScript.Lang.UnityBuiltins.parseInt(s);
	}
	
	string EncodeLevelStatuses ()
	{
		string data = string.Empty;
		for (int i = 0; i < GameSettings.instance.maxLevel; i++)
		{
			LevelStatus levelStatus = levels[i] as LevelStatus;
			string levelCode = levelStatus.Encode();
			data = data + levelCode;
		}
		return data;
	}
	
	public virtual void Save ()
	{
		string data = string.Empty;
		data = data + EncodeUInt(currentLevel);
		data = data + EncodeLevelStatuses();
		data = Crypto.A1Encrypt(data, encryptDict);
		PlayerPrefs.SetString(dataKey, data);
		PlayerPrefs.Save();
	}
	
	public virtual void SaveFirstPlay ()
	{
		firstPlay = false;
		PlayerPrefs.SetString(firstPlayKey, "N");
		PlayerPrefs.Save();
	}
	
	public virtual LevelStatus GetStatusForLevelNumber (int levelNumber)
	{
		return levels[levelNumber -1] as LevelStatus;
	}
	
	public virtual void InitCurrentLevelStatus ()
	{
		// Starts the run from the stored record's time and checkpoint count.
		LevelStatus cls = GetStatusForLevelNumber(currentLevel);
		currentStatus.time = cls.time;
		currentStatus.checkpoints = cls.checkpoints;
	}
	
	public virtual void UpdateCurrentLevelStatus ()
	{
		// A run with more checkpoints replaces the record even if it is slower, a run with the
		// same count is kept only if it is faster, and a run with fewer leaves the record as it
		// is. E.g. with 3 stored checkpoints at 50, a run of 3 at 45 stores 45, while a run of 2
		// at 30 changes nothing.
		LevelStatus ls = levels[currentLevel - 1] as LevelStatus;
		ls.completed = true;
		if (currentStatus.checkpoints == ls.checkpoints)
		{
			if (currentStatus.time < ls.time)
			{
				ls.time = currentStatus.time;
			}
		}
		else if (currentStatus.checkpoints > ls.checkpoints)
		{
			ls.time = currentStatus.time;
			ls.checkpoints = currentStatus.checkpoints;
		}
	}
	
	public virtual bool UnlockNextLevel ()
	{
		int nextLevel = currentLevel + 1;
		// Unlocks level currentLevel + 1 when it exists, and past the last level nothing changes;
		// both branches return true.
		if (nextLevel <= GameSettings.instance.maxLevel)
		{
			LevelStatus ls = levels[nextLevel - 1] as LevelStatus;
			ls.locked = false;
			return true;
		}
		else
		{
			return nextLevel > GameSettings.instance.maxLevel;
		}
	}
	
	public virtual void UpdateCrowns ()
	{
		GameSettings settings = GameSettings.instance;
		int maxLevel = settings.maxLevel;
		// The last level earns no crown. Each other level whose record meets its bestTime with all
		// its checkpoints removes one from crownsLeft, and at zero the last level is unlocked in
		// memory until the next Save. With 18 levels, 17 qualifying records unlock level 18.
		crownsLeft = maxLevel - 1;
		for (int i = 0; i < maxLevel - 1; i++)
		{
			LevelSettings ls = settings.GetSettingsForLevel (i + 1);
			LevelStatus lst = GetStatusForLevelNumber (i + 1);
			if (lst.time <= ls.bestTime && lst.checkpoints == ls.checkpoints)
			{
				crownsLeft--;
			}
		}
		if (crownsLeft == 0)
		{
			LevelStatus ls = GetStatusForLevelNumber(maxLevel);
			ls.locked = false;
		}
	}
	
	public virtual void Test1 ()
	{
		// Sets level 1 to just miss its crown, one over bestTime and one checkpoint short. Every
		// other level except the last gets a completed, unlocked crown record; nothing is saved
		// here.
		GameSettings gs = GameSettings.instance;
		int maxLevel = gs.maxLevel;
		for (int i = 0; i < maxLevel - 1; i++)
		{
			LevelSettings ls = gs.GetSettingsForLevel (i + 1);
			LevelStatus lst = GetStatusForLevelNumber (i + 1);
			if (i == 0)
			{
				lst.time = ls.bestTime + 1;
				lst.checkpoints = ls.checkpoints - 1;
			}
			else
			{
				lst.completed = true;
				lst.time = ls.bestTime - 1;
				lst.checkpoints = ls.checkpoints;
				lst.locked = false;
			}
		}
	}
	
	public virtual void Test2 ()
	{
		GameSettings gs = GameSettings.instance;
		int maxLevel = gs.maxLevel;
		// Gives every level a completed, unlocked crown record, except index 17 (level 18), which
		// is unlocked but one over bestTime and one checkpoint short.
		for (int i = 0; i < maxLevel; i++)
		{
			LevelSettings ls = gs.GetSettingsForLevel (i + 1);
			LevelStatus lst = GetStatusForLevelNumber (i + 1);
			if (i == 17)
			{
				lst.time = ls.bestTime + 1;
				lst.checkpoints = ls.checkpoints - 1;
				lst.locked = false;
			}
			else
			{
				lst.completed = true;
				lst.time = ls.bestTime - 1;
				lst.checkpoints = ls.checkpoints;
				lst.locked = false;
			}
		}
	}
}
