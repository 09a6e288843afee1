/*
 * Static helpers for tweening, time and number formatting, colors and camera fades.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
[Serializable]
public class Utilities : ScriptableObject
{
	public static float EaseOutQuad(float start, float distance, float elapsedTime, float duration)
	{
		// Turns elapsed time into a fraction of duration, held at 1 once time passes duration.
		elapsedTime = elapsedTime <= duration ? elapsedTime/duration : 1f;
		// Quadratic ease-out: start 0, distance 10, half the duration gives -10*0.5*(-1.5) = 7.5;
		// the end gives 10.
		return -distance * elapsedTime * (elapsedTime - 2) + start;
	}
	public static float Linear(float start, float distance, float elapsedTime, float duration)
	{
		elapsedTime = elapsedTime <= duration ? elapsedTime/duration : 1f;
		return start + distance * elapsedTime;
	}
	public static void FadeToBlack(object time)
	{
		// Fades the camera to full black over the given time.
		iTween.CameraFadeTo(new Hash{{"time", time}, {"amount", 1f}});
	}
	public static Vector3 Vector3CloneOf(Vector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}
	public static string RaceTimeToString(float time)
	{
		string buffer = string.Empty;
		int i = Mathf.FloorToInt(time);
		// Tenths are rounded, so 12.96 gives 10 tenths, which carries into the seconds and prints
		// 13"0.
		int j = Mathf.RoundToInt((time - i) * 10);
		if (j == 10)
		{
			j = 0;
			i++;
		}
		buffer += string.Empty + i + '"' + j;
		return buffer;
	}
	public static string PreciseRaceTimeToString(float time)
	{
		string buffer = string.Empty;
		int i = Mathf.FloorToInt(time);
		// Hundredths are rounded and padded to two digits: 5.07 gives 5"07, and 5.996 carries to
		// 6"00.
		int j = Mathf.RoundToInt((time - i) * 100);
		if (j == 100)
		{
			j = 0;
			i++;
		}
		buffer += string.Empty + i + '"' + (string.Empty + j).PadLeft(2, '0');
		return buffer;
	}
	public static Color NewColorRGB(int r, int g, int b)
	{
		// Converts 0–255 channels to Unity's 0–1 range, fully opaque.
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}
	public static string NewStringByRepeating(string s, int count)
	{
		var buffer = string.Empty;
		// A count of zero or less returns an empty string.
		for (var i = 0; i < count; ++i)
		{
			buffer += s;
		}
		return buffer;
	}
	/// <summary>
	/// Writes the whole part padded to four digits, then the hundredths (floored) padded to four:
	/// 12.345 gives 00120034. Padding only widens, so a whole part above 9999 gives a longer
	/// string.
	/// </summary>
	public static string EncodeUFloatAsString(float f)
	{
		var buffer = string.Empty;
		var i = Mathf.FloorToInt(f);
		buffer += (string.Empty + i).PadLeft(4, '0');
		var j = Mathf.FloorToInt((f - i) * 100);
		buffer += (string.Empty + j).PadLeft(4, '0');
		return buffer;
	}
}
