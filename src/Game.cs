/*
 * Holds the global game flags and drives pause, timeout, restart, level loading and screen fades,
 * as a ScriptableObject singleton made by the static initializer. Other classes read paused,
 * started, timedOut and levelCompleted. For example, FXController mutes sounds until started is
 * true, which Countdown sets at the end of its count. Camera fades use iTween with prebuilt
 * argument tables: amount 0.35 for half black, 0 for clear and 1 for black.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class Game : ScriptableObject
{
	[NonSerialized]
	public static Game instance = ScriptableObject.CreateInstance("Game") as Game;

	public bool paused;

	public bool timedOut;

	public bool levelCompleted;

	public bool started;

	public bool restarting;

	private System.Collections.Generic.Dictionary<object, object> enterPauseFadeArgs;

	private System.Collections.Generic.Dictionary<object, object> exitPauseFadeArgs;

	private System.Collections.Generic.Dictionary<object, object> exitToMenuFadeArgs;

	private int menuLevel;

	public virtual void Awake()
	{
		this.enterPauseFadeArgs = new System.Collections.Generic.Dictionary<object, object>();
		this.enterPauseFadeArgs.Add("time", 0.5f);
		this.enterPauseFadeArgs.Add("amount", 0.35f);
		// ignoretimescale keeps these fades running while Time.timeScale is 0 during a pause.
		this.enterPauseFadeArgs.Add("ignoretimescale", true);
		this.exitPauseFadeArgs = new System.Collections.Generic.Dictionary<object, object>();
		this.exitPauseFadeArgs.Add("time", 0.5f);
		this.exitPauseFadeArgs.Add("amount", 0f);
		this.exitPauseFadeArgs.Add("ignoretimescale", true);
		this.exitToMenuFadeArgs = new System.Collections.Generic.Dictionary<object, object>();
		this.exitToMenuFadeArgs.Add("time", 0.5f);
		this.exitToMenuFadeArgs.Add("amount", 1f);
		this.exitToMenuFadeArgs.Add("ignoretimescale", true);
		// The menu is the last scene index in the build list.
		this.menuLevel = Application.levelCount - 1;
	}

	public virtual void Init()
	{
		this.levelCompleted = false;
		Debug.Log("Game initialized");
	}

	public virtual void TogglePause()
	{
		MusicController.instance.Pause();
		this.DoTogglePause();
	}

	public virtual void TogglePauseExceptMusic()
	{
		this.DoTogglePause();
	}

	private void DoTogglePause()
	{
		// Time stops entirely while paused. FXController.PauseAll and PlayAll pair with the two
		// branches below.
		this.paused = !this.paused;
		int timeScale;
		if (this.paused)
		{
			timeScale = 0;
		}
		else
		{
			timeScale = 1;
		}
		Time.timeScale = timeScale;
		HUD.instance.TogglePause();
		if (this.paused)
		{
			Screen.showCursor = true;
			FXController.PauseAll();
			iTween.CameraFadeTo(this.enterPauseFadeArgs);
			MenuSystem2.instance.EnterPause();
		}
		else
		{
			FXController.PlayAll();
			iTween.CameraFadeTo(this.exitPauseFadeArgs);
			MenuSystem2.instance.ExitPause();
		}
	}

	public virtual void SetTimedOut()
	{
		// A timeout that arrives while restarting is ignored.
		if (this.restarting)
		{
			return;
		}
		this.timedOut = true;
		FXController.MuteAll();
		MusicController.instance.PlayTimeout();
		MenuSystem2.instance.EnterFailed();
		HUD.instance.timer.Exit();
		HUD.instance.energy.Exit();
		HUD.instance.checkpoints.Exit();
		Screen.showCursor = true;
	}

	public virtual void SetLevelCompleted()
	{
		this.levelCompleted = true;
		MusicController.instance.PlayGoal();
		Screen.showCursor = true;
	}

	public virtual void ExitToMenu(bool hideTimer, bool hideEnergy, bool hideCheckpoints)
	{
		// Clears paused directly instead of going through DoTogglePause, so the time scale is left
		// as it was.
		this.paused = false;
		HUD.instance.TogglePause();
		HUD.instance.SetExitFlags(hideTimer, hideEnergy, hideCheckpoints);
		HUD.instance.Exit();
		iTween.CameraFadeTo(this.exitToMenuFadeArgs);
	}

	public virtual void ReloadMenu()
	{
		// Restores the time scale first, since a pause may have left it at 0.
		Time.timeScale = 1f;
		Application.LoadLevel(this.menuLevel);
	}

	public virtual void Exit()
	{
		Application.Quit();
	}

	public virtual void RestartLevel()
	{
		this.timedOut = false;
		// Clearing started keeps effects muted until the new countdown ends.
		this.started = false;
		this.levelCompleted = false;
		this.restarting = false;
		GameStatus.instance.currentStatus.checkpoints = 0;
		PlayerController.instance.SetRestartToOrigin();
		PlayerController.instance.RestartPlayer();
		LevelSettings settings = GameSettings.instance.GetSettingsForLevel(Application.loadedLevelName);
		// The timer is reset paused, and Countdown.Update unpauses it when the count reaches 0.
		HUD.instance.timer.Reset(settings.maxTime, settings.dangerTime);
		HUD.instance.timer.SetPaused(true);
		HUD.instance.checkpoints.Reset();
		iTween.CameraFadeTo(0.35f, 1f);
		HUD.instance.Enter();
		FXController.UnMuteAll();
		Countdown.instance.Enter();
		MenuSubtitle.instance.UpdateText();
		// Every area is shown while LevelReset.Reset runs, and the view is then cut back to the
		// initial areas.
		AreaController.enableUpdate = true;
		AreaController.ShowAllAreas();
		LevelReset.instance.Reset();
		AreaController.ShowOnlyInitialAreas();
		Keyboard.Reset();
	}

	public virtual void LoadLevel(int levelNumber)
	{
		GameStatus.instance.currentLevel = levelNumber;
		LevelLoader.instance.LoadLevel(levelNumber);
	}

	public virtual void LoadNextLevel()
	{
		int nextLevelNumber = GameSettings.instance.GetNextLevelNumber();
		this.LoadLevel(nextLevelNumber);
	}

	public virtual void FadeToBlack()
	{
		iTween.CameraFadeTo(this.exitToMenuFadeArgs);
	}

	public virtual void FadeToHalfBlack()
	{
		iTween.CameraFadeTo(this.enterPauseFadeArgs);
	}

	public virtual void FadeToClear()
	{
		iTween.CameraFadeTo(this.exitPauseFadeArgs);
	}

	public virtual void FadeFromHalfBlack()
	{
		iTween.CameraFadeFrom(this.enterPauseFadeArgs);
	}
}
