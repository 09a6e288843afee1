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

	private int state;

	private int nextState;

	private string MENU_STATE_KEY;

	private int savedState;

	private float startTime;

	private int optionsBackState;

	private float optionsEnterDuration;

	private int levelsBackState;

	private float levelsEnterDuration;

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
		LevelLoader.instance.LoadLevel(currentLevel != 0 ? currentLevel : 1);
		startTime = Time.realtimeSinceStartup;
		state = 0;
		optionsBackState = 1;
		optionsEnterDuration = 1f;
		levelsBackState = 1;
		levelsEnterDuration = 1f;
		Dictionary<object, object> dictionary = new Dictionary<object, object>();
		dictionary.Add("time", 1f);
		dictionary.Add("amount", 0.5f);
		iTween.CameraFadeFrom(dictionary);
		Screen.showCursor = true;
		if ((bool)Mouse.instance)
			Mouse.instance.SetHideCursorOnInactivity(false);
	}

	public virtual void Update()
	{
		int num = state;
		if (num == 0)
		{
			float num2 = Time.realtimeSinceStartup - startTime;
			if (!(num2 < 2f))
				state = PlayerPrefs.GetInt(MENU_STATE_KEY, 1);
		}
		escapeKeyPressed = Input.GetKeyUp(KeyCode.Escape);
	}

	public virtual void OnGUI()
	{
		MenuOption menuOption = null;
		MenuOption2 menuOption2 = null;
		int num = state;
		switch (num)
		{
			case 1:
				mainMenu.gameObject.SetActive(true);
				mainMenu.Enter();
				SaveState(state);
				state = 2;
				optionsEnterDuration = 1f;
				levelsEnterDuration = 1f;
				break;
			case 2:
				mainMenu.Draw();
				if (mainMenu.Done())
					state = 3;
				break;
			case 3:
				{
					mainMenu.Draw();
					menuOption = mainMenu.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (!(text == "MAIN_PLAY"))
					{
						if (!(text == "MAIN_OPTIONS"))
						{
							if (!(text == "MAIN_SCORES"))
							{
								if (!(text == "MAIN_ABOUT"))
								{
									if (text == "MAIN_EXIT")
									{
										startTime = Time.realtimeSinceStartup;
										iTween.CameraFadeTo(1f, 1f);
										state = 4;
										nextState = 30;
									}
								}
								else
								{
									mainMenu.Exit();
									state = 4;
									nextState = 13;
								}
							}
						}
						else
						{
							mainMenu.Exit();
							state = 4;
							nextState = 5;
						}
					}
					else
					{
						mainMenu.Exit();
						state = 4;
						nextState = 17;
					}
					break;
				}
			case 4:
				mainMenu.Draw();
				if (mainMenu.Done())
				{
					mainMenu.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case 30:
				{
					if ((bool)Mouse.instance)
						Mouse.instance.SetHideCursorOnInactivity(false);
					Screen.showCursor = false;
					float num2 = Time.realtimeSinceStartup - startTime;
					if (!(num2 < 1f))
					{
						mainMenu.gameObject.SetActive(false);
						Game.instance.Exit();
					}
					break;
				}
			case 5:
				{
					optionsMenu.gameObject.SetActive(true);
					MenuOption menuOption3 = optionsMenu.GetOptions()[0] as MenuOption;
					menuOption3.SetCurrentIconIndex(Preferences.instance.music);
					menuOption3 = (optionsMenu.GetOptions()[1] as MenuOption);
					menuOption3.SetCurrentIconIndex(Preferences.instance.fx);
					if (optionsMenu.GetOptions().length > 2)
					{
						menuOption3 = (optionsMenu.GetOptions()[2] as MenuOption);
						menuOption3.SetCurrentIconIndex(Preferences.instance.control);
					}
					optionsMenu.SetEnterDuration(optionsEnterDuration);
					optionsMenu.Enter();
					if (!Game.instance.paused)
						SaveState(state);
					state = 6;
					Preferences.instance.ConfigMultitouch();
					break;
				}
			case 6:
				optionsMenu.Draw();
				if (optionsMenu.Done())
					state = 7;
				break;
			case 8:
				optionsMenu.Draw();
				if (optionsMenu.Done())
				{
					optionsMenu.gameObject.SetActive(false);
					state = optionsBackState;
				}
				break;
			case 7:
				{
					optionsMenu.Draw();
					menuOption = optionsMenu.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (!(text == "OPTIONS_CONTROL"))
					{
						if (!(text == "OPTIONS_MUSIC"))
						{
							if (!(text == "OPTIONS_FX"))
							{
								if (text == "BACK")
								{
									optionsMenu.Exit();
									state = 8;
								}
							}
							else
							{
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
			case 13:
				aboutMenu.gameObject.SetActive(true);
				aboutMenu.Enter();
				Dictionary<object, object> dictionary = new Dictionary<object, object>();
				dictionary.Add("time", 1f);
				dictionary.Add("amount", 0.4f);
				iTween.CameraFadeTo(dictionary);
				if (!Game.instance.paused)
					SaveState(state);
				state = 14;
				break;
			case 14:
				aboutMenu.Draw();
				if (aboutMenu.Done())
					state = 15;
				break;
			case 16:
				aboutMenu.Draw();
				if (aboutMenu.Done())
				{
					aboutMenu.gameObject.SetActive(false);
					Dictionary<object, object> dictionary2 = new Dictionary<object, object>();
					dictionary2.Add("time", 1f);
					dictionary2.Add("amount", 0);
					iTween.CameraFadeTo(dictionary2);
					state = 1;
				}
				break;
			case 15:
				{
					aboutMenu.Draw();
					menuOption = aboutMenu.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (text == "BACK")
					{
						aboutMenu.Exit();
						state = 16;
					}
					break;
				}
			case 17:
				levelsMenu1.gameObject.SetActive(true);
				levelsMenu1.SetEnterDuration(levelsEnterDuration);
				levelsMenu1.Enter();
				if (!Game.instance.paused)
					SaveState(state);
				state = 18;
				break;
			case 18:
				levelsMenu1.Draw();
				if (levelsMenu1.Done())
					state = 19;
				break;
			case 19:
				{
					levelsMenu1.Draw();
					menuOption = levelsMenu1.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (!(text == "BACK"))
					{
						if (!(text == "NEXT"))
						{
							if (text == null)
								break;
							menuOption2 = (menuOption as MenuOption2);
							Game.instance.LoadLevel(menuOption2.level);
							levelsMenu1.Exit();
							state = 20;
							nextState = 29;
							iTween.CameraFadeTo(1f, 1f);
						}
						else
						{
							levelsMenu1.Exit();
							state = 20;
							nextState = 21;
						}
					}
					else
					{
						levelsMenu1.Exit();
						state = 20;
						nextState = levelsBackState;
					}
					break;
				}
			case 20:
				levelsMenu1.Draw();
				if (levelsMenu1.Done())
				{
					levelsMenu1.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case 21:
				levelsMenu2.gameObject.SetActive(true);
				levelsMenu2.SetEnterDuration(levelsEnterDuration);
				levelsMenu2.Enter();
				if (!Game.instance.paused)
					SaveState(state);
				state = 22;
				break;
			case 22:
				levelsMenu2.Draw();
				if (levelsMenu2.Done())
					state = 23;
				break;
			case 23:
				{
					levelsMenu2.Draw();
					menuOption = levelsMenu2.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (!(text == "BACK"))
					{
						if (!(text == "NEXT"))
						{
							if (text == null)
								break;
							menuOption2 = (menuOption as MenuOption2);
							Game.instance.LoadLevel(menuOption2.level);
							levelsMenu2.Exit();
							state = 24;
							nextState = 29;
							iTween.CameraFadeTo(1f, 1f);
						}
						else
						{
							levelsMenu2.Exit();
							state = 24;
							nextState = 25;
						}
					}
					else
					{
						levelsMenu2.Exit();
						state = 24;
						nextState = 17;
					}
					break;
				}
			case 24:
				levelsMenu2.Draw();
				if (levelsMenu2.Done())
				{
					levelsMenu2.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case 25:
				levelsMenu3.gameObject.SetActive(true);
				levelsMenu3.SetEnterDuration(levelsEnterDuration);
				levelsMenu3.Enter();
				if (!Game.instance.paused)
					SaveState(state);
				state = 26;
				break;
			case 26:
				levelsMenu3.Draw();
				if (levelsMenu3.Done())
					state = 27;
				break;
			case 27:
				{
					levelsMenu3.Draw();
					menuOption = levelsMenu3.GetSelectedOption();
					string text = (!menuOption) ? null : menuOption.GetId();
					if (!(text == "BACK"))
					{
						if (text == null)
							break;
						menuOption2 = (menuOption as MenuOption2);
						Game.instance.LoadLevel(menuOption2.level);
						levelsMenu3.Exit();
						state = 28;
						nextState = 29;
						iTween.CameraFadeTo(1f, 1f);
					}
					else
					{
						levelsMenu3.Exit();
						state = 28;
						nextState = 21;
					}
					break;
				}
			case 28:
				levelsMenu3.Draw();
				if (levelsMenu3.Done())
				{
					levelsMenu3.gameObject.SetActive(false);
					state = nextState;
				}
				break;
			case 29:
				Screen.showCursor = false;
				if ((bool)Mouse.instance)
					Mouse.instance.SetHideCursorOnInactivity(false);
				LevelLoader.instance.IsLevelLoaded();
				break;
		}
		if (escapeKeyPressed)
		{
			startTime = Time.realtimeSinceStartup;
			iTween.CameraFadeTo(1f, 1f);
			state = 30;
		}
		escapeKeyPressed = false;
	}

	public virtual void SaveState(int state)
	{
		if (state != savedState)
		{
			PlayerPrefs.SetInt(MENU_STATE_KEY, state);
			savedState = state;
		}
	}
}
