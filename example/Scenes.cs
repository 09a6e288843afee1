// The scenes, built in code as their scene files would hold them (scene files are not written).
// Build order: 0 Boot, 1..18 Nivel1..Nivel18, 19 TheEnd, 20 Menu.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// ClearScenes first, so a second Start does not add the scenes twice; build order comes from
	/// the order of AddScene.
	/// </summary>
	public static void Register()
	{
		Host.ClearScenes();
		Host.AddScene("Boot", Boot);
		for (int n = 1; n <= 18; n++)
		{
			// A for loop's variable is one variable shared by all iterations, so without this copy
			// every lambda would build level 19.
			int level = n;
			Host.AddScene("Nivel" + n, () => Level(level));
		}
		Host.AddScene("TheEnd", TheEnd);
		Host.AddScene("Menu", Menu);
	}

	/// <summary>
	/// The object is activated or deactivated before it is parented.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// set runs right after AddComponent, before the caller does anything else with the component.
	/// </summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>
	/// Art.Fill runs on the prefab before Host.Prefab is given it.
	/// </summary>
	static GameObject Prefab<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		go.AddComponent<T>();
		Art.Fill(go);
		return Host.Prefab(go);
	}

	static void Boot()
	{
		var go = Make("Base");
		Add<Base>(go, b =>
		{
			b.consolePrefab = Prefab<Console>("Console");
			b.platformPrefab = Prefab<Platform>("Platform");
			b.displayPrefab = Prefab<VScreen>("Display");
			b.mousePrefab = Prefab<Mouse>("Mouse");
			b.keyboardPrefab = Prefab<Keyboard>("Keyboard");
			b.stringsPrefab = Prefab<Strings>("Strings");
		});
		Add<Boot>(Make("Boot"), b => b.nextLevel = -1);
	}

	// A music object: its AudioSource first, as MusicController plays through gameObject.audio.
	public static MusicController Music(GameObject parent, bool menu)
	{
		var go = Make("Music", parent);
		Add<AudioSource>(go);
		return Add<MusicController>(go, m => m.menu = menu);
	}

	/// <summary>
	/// Menus are made inactive.
	/// </summary>
	public static Menu NewMenu(string name, GameObject parent)
	{
		return Add<Menu>(Make(name, parent, false));
	}

	// An option of a menu: a child object carrying the MenuOption, alternating sides by index.
	public static T Option<T>(Menu menu, string id, int index, Action<T> set = null) where T : MenuOption
	{
		// oddOption follows the index (0 even, 1 odd), and set runs after it, so a caller can
		// override it, as CompletedMenu's EXIT at index 6 does.
		return Add<T>(Make(id, menu.gameObject), o =>
		{
			o.id = id;
			o.index = index;
			if (o is MenuOption1 o1)
				o1.oddOption = index % 2 == 1;
			set?.Invoke(o);
		});
	}

	public static void Icons(MenuOption option, params string[] names)
	{
		// Each icon's index is its place among names: "Keys", "Mouse", "Trackpad" give 0, 1 and 2.
		for (int i = 0; i < names.Length; i++)
		{
			int index = i;
			Add<MenuOptionIcon>(Make(names[i], option.gameObject), icon => icon.index = index);
		}
	}

	// The options menu, as the menu and the pause menu hold it: [0] music, [1] fx, [2] control, [3] back.
	public static Menu OptionsMenu(GameObject parent)
	{
		var menu = NewMenu("OptionsMenu", parent);
		Icons(Option<MenuOption1>(menu, "OPTIONS_MUSIC", 0), "MusicOn", "MusicOff");
		Icons(Option<MenuOption1>(menu, "OPTIONS_FX", 1), "FxOn", "FxOff");
		Icons(Option<MenuOption1>(menu, "OPTIONS_CONTROL", 2), "Keys", "Mouse", "Trackpad");
		Option<MenuOption1>(menu, "BACK", 3);
		return menu;
	}

	/// <summary>
	/// Six level options from first, BACK at 6 and, when next, NEXT at 7: first 7 gives LEVEL7 to
	/// LEVEL12 with icons Lock7 to Lock12.
	/// </summary>
	static Menu LevelsMenu(string name, GameObject parent, int first, bool next)
	{
		var menu = NewMenu(name, parent);
		for (int i = 0; i < 6; i++)
			Icons(Option<MenuOption2>(menu, "LEVEL" + (first + i), i, o => o.level = first + i), "Lock" + (first + i));
		Icons(Option<MenuOption2>(menu, "BACK", 6, o => o.bottomAligned = true), "BackArrow");
		if (next)
			Icons(Option<MenuOption2>(menu, "NEXT", 7, o => o.bottomAligned = true), "NextArrow");
		return menu;
	}

	/// <summary>
	/// The main menu's options are made before its MenuSystem1, and the other menus are made inside
	/// the setter that hands them to it.
	/// </summary>
	static void Menu()
	{
		Add<c>(Make("c"));
		Music(null, true);
		var go = Make("MenuSystem1");
		var main = NewMenu("MainMenu", go);
		string[] ids = { "MAIN_PLAY", "MAIN_OPTIONS", "MAIN_SCORES", "MAIN_ABOUT", "MAIN_EXIT" };
		for (int i = 0; i < ids.Length; i++)
			Option<MenuOption1>(main, ids[i], i);
		var about = NewMenu("AboutMenu", go);
		Option<AboutOption>(about, "ABOUT_TEXT", 0, o => o.vSpace = 240);
		Option<MenuOption1>(about, "BACK", 1);
		Add<MenuSystem1>(go, m =>
		{
			m.mainMenu = main;
			m.optionsMenu = OptionsMenu(go);
			m.scoresMenu = NewMenu("ScoresMenu", go);
			m.aboutMenu = about;
			m.levelsMenu1 = LevelsMenu("LevelsMenu1", go, 1, true);
			m.levelsMenu2 = LevelsMenu("LevelsMenu2", go, 7, true);
			m.levelsMenu3 = LevelsMenu("LevelsMenu3", go, 13, false);
		});
	}

	static void TheEnd()
	{
		var go = Make("TheEnd");
		// The AudioSource is added before TheEnd.
		Add<AudioSource>(go);
		Add<TheEnd>(go);
	}
}
