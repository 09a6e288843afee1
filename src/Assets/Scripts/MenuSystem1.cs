/*
 * Runs the title-screen menus as a state machine: a main menu, options, about, and three pages of
 * level buttons. Each screen moves through Init (activate and start its enter animation), Enter
 * (draw until Done), Ready (draw and act on the selected option id) and Exit (draw until Done,
 * deactivate, then go to nextState or a fixed back state). OnGUI advances the machine, Update
 * supplies the Escape key and the delayed start, and Init states store the current state in
 * PlayerPrefs so the menu reopens on the screen last entered. Picking a level starts loading it,
 * fades out and ends in GameLoad.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MenuSystem1 : MonoBehaviour
{
	[NonSerialized]
	public static MenuSystem1 instance;

	public Menu mainMenu;

	public Menu optionsMenu;

	public Menu scoresMenu;

	public Menu aboutMenu;

	public Menu levelsMenu1;

	public Menu levelsMenu2;

	public Menu levelsMenu3;

	/// <summary>
	/// Stays None for the first two seconds; Update then restores the saved state.
	/// </summary>
	private M1States state;

	/// <summary>
	/// Where MainExit and the level pages' Exit states go once their menu reports Done.
	/// </summary>
	private M1States nextState;

	private string MENU_STATE_KEY;

	/// <summary>
	/// Last value written by SaveState; -1 means nothing written yet this run, so the first save
	/// always writes.
	/// </summary>
	private int savedState;

	/// <summary>
	/// Real time of scene start, later of the start of a quit fade; Update and the Quit state
	/// measure their delays from it.
	/// </summary>
	private float startTime;

	/// <summary>
	/// State that Back from options returns to; set to MainInit in Start and never changed here.
	/// </summary>
	private M1States optionsBackState;

	private float optionsEnterDuration;

	private M1States levelsBackState;

	private float levelsEnterDuration;

	/// <summary>
	/// Set in Update from Escape's release that frame and cleared after the next OnGUI call, so one
	/// press acts once even though OnGUI runs for several events per frame.
	/// </summary>
	private bool escapeKeyPressed;

	private int menuLevel;

	public MenuSystem1()
	{
		MENU_STATE_KEY = "menustate";
		savedState = -1;
	}

	public virtual void Awake()
	{
		instance = this;
		iTween.CameraFadeAdd();
	}

	public virtual void Start()
	{
		int currentLevel = GameStatus.instance.currentLevel;
		menuLevel = Application.levelCount - 1;
		// Starts loading the current level, or level 1 when the current level is 0, while the menu
		// is shown.
		LevelLoader.instance.LoadLevel(currentLevel != 0 ? currentLevel : 1);
		startTime = Time.realtimeSinceStartup;
		state = M1States.None;
		optionsBackState = M1States.MainInit;
		optionsEnterDuration = 1f;
		levelsBackState = M1States.MainInit;
		levelsEnterDuration = 1f;
		Dictionary<object, object> fadeArgs = new Dictionary<object, object>();
		fadeArgs.Add("time", 1f);
		fadeArgs.Add("amount", 0.5f);
		// Fades the camera in from half-dark over one second.
		iTween.CameraFadeFrom(fadeArgs);
		Screen.showCursor = true;
		if (Mouse.instance)
			Mouse.instance.SetHideCursorOnInactivity(false);
	}

	public virtual void Update()
	{
		if (state == M1States.None)
		{
			float elapsed = Time.realtimeSinceStartup - startTime;
			// After two seconds of real time the menu resumes at the saved state, defaulting to
			// MainInit.
			if (!(elapsed < 2f))
				state = (M1States)PlayerPrefs.GetInt(MENU_STATE_KEY, (int)M1States.MainInit);
		}
		escapeKeyPressed = Input.GetKeyUp(KeyCode.Escape);
	}

	public virtual void OnGUI()
	{
		MenuOption menuOption = null;
		MenuOption2 menuOption2 = null;
		switch (state)
		{
			// Each Init state moves to the next state in the same call, so its setup runs once
			// even though OnGUI is called for several events per frame.
			case M1States.MainInit:
				mainMenu.gameObject.SetActive(true);
				mainMenu.Enter();
				SaveState((int)state);
				state = M1States.MainEnter;
				optionsEnterDuration = 1f;
				levelsEnterDuration = 1f;
				break;
			case M1States.MainEnter:
				mainMenu.Draw();
				if (mainMenu.Done())
					state = M1States.MainReady;
				break;
			case M1States.MainReady:
				{
					mainMenu.Draw();
					menuOption = mainMenu.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					// A null selection or an unknown id does nothing; Play, Options and About call
					// mainMenu.Exit() first, while Exit only starts a one-second fade to black and
					// heads to Quit through MainExit.
					if (!(id == "MAIN_PLAY"))
					{
						if (!(id == "MAIN_OPTIONS"))
						{
							if (!(id == "MAIN_SCORES"))
							{
								if (!(id == "MAIN_ABOUT"))
								{
									if (id == "MAIN_EXIT")
									{
										startTime = Time.realtimeSinceStartup;
										iTween.CameraFadeTo(1f, 1f);
										state = M1States.MainExit;
										nextState = M1States.Quit;
									}
								}
								else
								{
									mainMenu.Exit();
									state = M1States.MainExit;
									nextState = M1States.AboutInit;
								}
							}
						}
						else
						{
							mainMenu.Exit();
							state = M1States.MainExit;
							nextState = M1States.OptionsInit;
						}
					}
					else
					{
						mainMenu.Exit();
						state = M1States.MainExit;
						nextState = M1States.Levels1Init;
					}
					break;
				}
			case M1States.MainExit:
				mainMenu.Draw();
				if (mainMenu.Done())
				{
					mainMenu.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case M1States.Quit:
				{
					if (Mouse.instance)
						Mouse.instance.SetHideCursorOnInactivity(false);
					Screen.showCursor = false;
					// Exits the game one second after startTime, which is when the fade to black
					// began.
					float elapsed = Time.realtimeSinceStartup - startTime;
					if (!(elapsed < 1f))
					{
						mainMenu.gameObject.SetActive(false);
						Game.instance.Exit();
					}
					break;
				}
			case M1States.OptionsInit:
				{
					optionsMenu.gameObject.SetActive(true);
					// The first two options mirror the music and fx preferences; a third option,
					// when the menu has one, mirrors the control preference.
					MenuOption optionItem = optionsMenu.GetOptions()[0] as MenuOption;
					optionItem.SetCurrentIconIndex(Preferences.instance.music);
					optionItem = (optionsMenu.GetOptions()[1] as MenuOption);
					optionItem.SetCurrentIconIndex(Preferences.instance.fx);
					if (optionsMenu.GetOptions().length > 2)
					{
						optionItem = (optionsMenu.GetOptions()[2] as MenuOption);
						optionItem.SetCurrentIconIndex(Preferences.instance.control);
					}
					optionsMenu.SetEnterDuration(optionsEnterDuration);
					optionsMenu.Enter();
					// States are not persisted while the game is paused.
					if (!Game.instance.paused)
						SaveState((int)state);
					state = M1States.OptionsEnter;
					Preferences.instance.ConfigMultitouch();
					break;
				}
			case M1States.OptionsEnter:
				optionsMenu.Draw();
				if (optionsMenu.Done())
					state = M1States.OptionsReady;
				break;
			case M1States.OptionsExit:
				optionsMenu.Draw();
				if (optionsMenu.Done())
				{
					optionsMenu.gameObject.SetActive(false);
					state = optionsBackState;
				}
				break;
			case M1States.OptionsReady:
				{
					optionsMenu.Draw();
					menuOption = optionsMenu.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					if (!(id == "OPTIONS_CONTROL"))
					{
						if (!(id == "OPTIONS_MUSIC"))
						{
							if (!(id == "OPTIONS_FX"))
							{
								if (id == "BACK")
								{
									optionsMenu.Exit();
									state = M1States.OptionsExit;
								}
							}
							else
							{
								// Each setting change stores the option's icon index in
								// Preferences, saves, and reapplies that setting at once.
								Preferences.instance.fx = menuOption.GetCurrentIconIndex();
								Preferences.instance.Save();
								FXController.ConfigureAll();
							}
						}
						else
						{
							Preferences.instance.music = menuOption.GetCurrentIconIndex();
							Preferences.instance.Save();
							MusicController.instance.Configure();
						}
					}
					else
					{
						Preferences.instance.control = menuOption.GetCurrentIconIndex();
						Preferences.instance.Save();
						Preferences.instance.ConfigMultitouch();
					}
					break;
				}
			case M1States.AboutInit:
				aboutMenu.gameObject.SetActive(true);
				aboutMenu.Enter();
				// The about screen dims the camera to 0.4 over one second; AboutExit fades back to
				// 0 before returning to MainInit.
				Dictionary<object, object> dimFadeArgs = new Dictionary<object, object>();
				dimFadeArgs.Add("time", 1f);
				dimFadeArgs.Add("amount", 0.4f);
				iTween.CameraFadeTo(dimFadeArgs);
				if (!Game.instance.paused)
					SaveState((int)state);
				state = M1States.AboutEnter;
				break;
			case M1States.AboutEnter:
				aboutMenu.Draw();
				if (aboutMenu.Done())
					state = M1States.AboutReady;
				break;
			case M1States.AboutExit:
				aboutMenu.Draw();
				if (aboutMenu.Done())
				{
					aboutMenu.gameObject.SetActive(false);
					Dictionary<object, object> clearFadeArgs = new Dictionary<object, object>();
					clearFadeArgs.Add("time", 1f);
					clearFadeArgs.Add("amount", 0);
					iTween.CameraFadeTo(clearFadeArgs);
					state = M1States.MainInit;
				}
				break;
			case M1States.AboutReady:
				{
					aboutMenu.Draw();
					menuOption = aboutMenu.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					if (id == "BACK")
					{
						aboutMenu.Exit();
						state = M1States.AboutExit;
					}
					break;
				}
			case M1States.Levels1Init:
				levelsMenu1.gameObject.SetActive(true);
				levelsMenu1.SetEnterDuration(levelsEnterDuration);
				levelsMenu1.Enter();
				if (!Game.instance.paused)
					SaveState((int)state);
				state = M1States.Levels1Enter;
				break;
			case M1States.Levels1Enter:
				levelsMenu1.Draw();
				if (levelsMenu1.Done())
					state = M1States.Levels1Ready;
				break;
			case M1States.Levels1Ready:
				{
					levelsMenu1.Draw();
					menuOption = levelsMenu1.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					if (!(id == "BACK"))
					{
						if (!(id == "NEXT"))
						{
							// No option selected on this event keeps the page in Ready; any other
							// id besides BACK and NEXT is taken as a level button, so its option
							// must be a MenuOption2.
							if (id == null)
								break;
							menuOption2 = (menuOption as MenuOption2);
							// The level load starts now, while the page exit and the fade to black
							// play out before GameLoad.
							Game.instance.LoadLevel(menuOption2.level);
							levelsMenu1.Exit();
							state = M1States.Levels1Exit;
							nextState = M1States.GameLoad;
							iTween.CameraFadeTo(1f, 1f);
						}
						else
						{
							levelsMenu1.Exit();
							state = M1States.Levels1Exit;
							nextState = M1States.Levels2Init;
						}
					}
					else
					{
						levelsMenu1.Exit();
						state = M1States.Levels1Exit;
						// Back from page 1 goes to levelsBackState; pages 2 and 3 go back to the
						// previous page.
						nextState = levelsBackState;
					}
					break;
				}
			case M1States.Levels1Exit:
				levelsMenu1.Draw();
				if (levelsMenu1.Done())
				{
					levelsMenu1.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case M1States.Levels2Init:
				levelsMenu2.gameObject.SetActive(true);
				levelsMenu2.SetEnterDuration(levelsEnterDuration);
				levelsMenu2.Enter();
				if (!Game.instance.paused)
					SaveState((int)state);
				state = M1States.Levels2Enter;
				break;
			case M1States.Levels2Enter:
				levelsMenu2.Draw();
				if (levelsMenu2.Done())
					state = M1States.Levels2Ready;
				break;
			case M1States.Levels2Ready:
				{
					levelsMenu2.Draw();
					menuOption = levelsMenu2.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					if (!(id == "BACK"))
					{
						if (!(id == "NEXT"))
						{
							if (id == null)
								break;
							menuOption2 = (menuOption as MenuOption2);
							Game.instance.LoadLevel(menuOption2.level);
							levelsMenu2.Exit();
							state = M1States.Levels2Exit;
							nextState = M1States.GameLoad;
							iTween.CameraFadeTo(1f, 1f);
						}
						else
						{
							levelsMenu2.Exit();
							state = M1States.Levels2Exit;
							nextState = M1States.Levels3Init;
						}
					}
					else
					{
						levelsMenu2.Exit();
						state = M1States.Levels2Exit;
						nextState = M1States.Levels1Init;
					}
					break;
				}
			case M1States.Levels2Exit:
				levelsMenu2.Draw();
				if (levelsMenu2.Done())
				{
					levelsMenu2.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case M1States.Levels3Init:
				levelsMenu3.gameObject.SetActive(true);
				levelsMenu3.SetEnterDuration(levelsEnterDuration);
				levelsMenu3.Enter();
				if (!Game.instance.paused)
					SaveState((int)state);
				state = M1States.Levels3Enter;
				break;
			case M1States.Levels3Enter:
				levelsMenu3.Draw();
				if (levelsMenu3.Done())
					state = M1States.Levels3Ready;
				break;
			case M1States.Levels3Ready:
				{
					levelsMenu3.Draw();
					menuOption = levelsMenu3.GetSelectedOption();
					string id = (!menuOption) ? null : menuOption.GetId();
					if (!(id == "BACK"))
					{
						if (id == null)
							break;
						// Page 3 has no NEXT, so any non-null id other than BACK is a level
						// button.
						menuOption2 = (menuOption as MenuOption2);
						Game.instance.LoadLevel(menuOption2.level);
						levelsMenu3.Exit();
						state = M1States.Levels3Exit;
						nextState = M1States.GameLoad;
						iTween.CameraFadeTo(1f, 1f);
					}
					else
					{
						levelsMenu3.Exit();
						state = M1States.Levels3Exit;
						nextState = M1States.Levels2Init;
					}
					break;
				}
			case M1States.Levels3Exit:
				levelsMenu3.Draw();
				if (levelsMenu3.Done())
				{
					levelsMenu3.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case M1States.GameLoad:
				// No transition leaves GameLoad except the Escape handling below.
				Screen.showCursor = false;
				if (Mouse.instance)
					Mouse.instance.SetHideCursorOnInactivity(false);
				LevelLoader.instance.IsLevelLoaded();
				break;
		}
		// Escape works from any state, loading included: it restarts the timer and fades out
		// before Quit exits.
		if (escapeKeyPressed)
		{
			startTime = Time.realtimeSinceStartup;
			iTween.CameraFadeTo(1f, 1f);
			state = M1States.Quit;
		}
		escapeKeyPressed = false;
	}

	public virtual void SaveState(int state)
	{
		// Writes only when the value changes, so repeated visits to the same Init state don't
		// rewrite PlayerPrefs.
		if (state != savedState)
		{
			PlayerPrefs.SetInt(MENU_STATE_KEY, state);
			savedState = state;
		}
	}
}
