/*
 * Holds a level's progress and converts it to and from a fixed-width digit string in which each
 * field takes four characters, in the order given by LevelStatusFields. New(string) parses that
 * layout back. New() gives an incomplete, unlocked status with zero checkpoints and zero time.
 */
using UnityEngine;

using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class LevelStatus : ScriptableObject
{
	public bool completed = false;
	public bool locked = false;
	public int checkpoints = 0;
	public float time = 0;
	
	// Sequential fields for sequential layouts
	
	[System.Serializable]
	public enum LevelStatusFields
	{
		COMPLETED	= 0,
		LOCKED 		= 	1,
		CHECKPOINTS	= 	2,
		TIME		= 	3
	}
	
	#region public interface
	
	public static LevelStatus New (bool completed, bool locked, int checkpoints, float time)
	{
		LevelStatus status = null;
		
		status = ScriptableObject.CreateInstance ("LevelStatus") as LevelStatus;
		status.completed = completed;
		status.locked = locked;
		status.checkpoints = checkpoints;
		status.time = time;
		
		return status;
	}
	
	public static LevelStatus New (string data)
	{
		LevelStatus status = null;
		
		status = ScriptableObject.CreateInstance ("LevelStatus") as LevelStatus;
		status.completed = GetInt (data, (int)LevelStatusFields.COMPLETED) == 1;
		status.locked = GetInt (data, (int)LevelStatusFields.LOCKED) == 1;
		status.checkpoints = GetInt (data, (int)LevelStatusFields.CHECKPOINTS);
		status.time = GetFloat (data, (int)LevelStatusFields.TIME);
		
		return status;
	}
	
	static int GetInt (string data, int index)
	{
		// Field index i starts at character i*4, so CHECKPOINTS (2) reads characters 8 to 11.
		string subString = data.Substring (index * 4, 4);
		return UnityBuiltins.parseInt (subString);
	}
	
	static float GetFloat (string data, int index)
	{
		string subString = data.Substring (index * 4, 4);
		int n1 = UnityBuiltins.parseInt (subString);
		
		subString = data.Substring (index * 4 + 4, 4);
		int n2 = UnityBuiltins.parseInt (subString);
		
		// Time spans two four-digit groups, whole part then hundredths: "0012" and "0045" give 12
		// + 45/100 = 12.45.
		return (float)n1 + (float)n2 / 100.0f;
	}
	
	public static LevelStatus New ()
	{
		return New (false, false, 0, 0);
	}
	
	public string Encode ()
	{
		string data = string.Empty;
		
		data += (completed ? "0001" : "0000");
		data += (locked ? "0001" : "0000");
		// Checkpoints are zero-padded to four digits, so 3 becomes "0003"; a value above 9999
		// would be wider and shift every later field.
		data += (string.Empty + checkpoints).PadLeft (4, '0');
		data += Utilities.EncodeUFloatAsString (time);
		
		return data;
	}
	#endregion public interface
}
