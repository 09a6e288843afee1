/*
 * Keeps the control, music and fx settings in a single ScriptableObject created when the class
 * loads. Awake loads each value from PlayerPrefs under its own key, defaulting to 0, and Save
 * writes all three back and flushes them. For music and fx, 0 means enabled and any other value
 * means disabled.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class Preferences : ScriptableObject
{
	public int control;
	public int music;
	public int fx;
	[NonSerialized]
	public static Preferences instance = ScriptableObject.CreateInstance("Preferences") as Preferences;
	public virtual void Awake()
	{
		DontDestroyOnLoad(this);
		control = PlayerPrefs.GetInt("control", 0);
		music = PlayerPrefs.GetInt("music", 0);
		fx = PlayerPrefs.GetInt("fx", 0);
	}
	public virtual void Save()
	{
		PlayerPrefs.SetInt("control", control);
		PlayerPrefs.SetInt("music", music);
		PlayerPrefs.SetInt("fx", fx);
		PlayerPrefs.Save();
	}
	public virtual bool MusicEnabled()
	{
		return music == 0;
	}
	public virtual bool FxEnabled()
	{
		return fx == 0;
	}
	public virtual void ConfigMultitouch()
	{
		// Only non-Mac, non-Windows platforms change touch input; multitouch is turned off when
		// the Touchpad control scheme is selected.
		if (!Platform.mac && !Platform.windows)
		{
			Input.multiTouchEnabled = !(instance.control == (int)MobileControls.Touchpad);
		}
	}
}
