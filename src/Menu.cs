/*
 * Collects the active MenuOption children, sorts them by index, stacks them vertically centered on
 * screen, and drives their slide transitions and drawing. Awake builds the fixed list and total
 * height, and LayoutOptions assigns each option its final index and y. Enter and Exit start every
 * option's slide; Update advances them until all are Done. Draw chooses which layers to paint from
 * that state, and GetSelectedOption reports the first selected option.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;
	
[Serializable]
public class Menu : MonoBehaviour
{
	public AudioClip selectAudio;
	private UnityScript.Lang.Array options;
	private GUIStyle style;
	private MenuStates state = MenuStates.None;
	private int sw;
	private int sh;
	private float dx;
	private float sx;
	private int optionsCount;
	private float th;
	public Menu()
	{
	}
	
	/// <summary>
	/// Ascending by index; List.Sort is unstable, so equal indices have no fixed order.
	/// </summary>
	public virtual int CompareOptions(MenuOption a, MenuOption b)
	{
		return a.index.CompareTo(b.index);
	}
	
	public virtual void Awake()
	{
		options = new UnityScript.Lang.Array();
		var sorted = new List<MenuOption>();
		foreach(Transform t in transform)
		{
			if(t.gameObject.activeInHierarchy)
			{
				// Each active child must carry a MenuOption, since Init is called on the result.
				MenuOption option = t.GetComponent(typeof(MenuOption)) as MenuOption;
				sorted.Add(option);
				option.Init();
			}
		}
		sorted.Sort(CompareOptions);
		foreach(var sortedOption in sorted)
		options.push(sortedOption);
		// Count is fixed here; EnableAll and DisableNoSticky only toggle objects in this list, and
		// Draw skips inactive ones.
		optionsCount = options.length;
		state = MenuStates.None;
		th = 0;
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			// Total height is the sum of vSpace, doubled on retina: three options at 99 give 297,
			// or 594.
			th = th + (option.vSpace * (!VScreen.retina ? 1 : 2));
		}
		sh = (int) VScreen.height;
		LayoutOptions();
	}
	
	public virtual void LayoutOptions()
	{
		// Top of the stack centers the block: with sh 768 and th 297, the first y is 309.5. Steps
		// below use VScreen.ppu rather than the retina factor.
		var osh = (sh / 2f) - (th / 2f);
		var y = osh;
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			// Overwrites the inspector index with the sorted position, so 10, 20, 30 become 0, 1,
			// 2.
			option.SetIndex(opi);
			option.SetY(y);
			y += option.vSpace * VScreen.ppu;
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		switch(state)
		{
			case MenuStates.Enter:
			case MenuStates.Exit:
			{
				var done = true;
				for(var opi=0; opi < optionsCount; opi++)
				{
					var option = options[opi] as MenuOption;
					option.UpdateX();
					// UpdateX runs for every option before the && check, so no option stalls once
					// another is unfinished.
					done = done && option.Done();
				}
				if(done)
				state = MenuStates.Done;
				break;
			}
			case MenuStates.Done:
			{
				break;
			}
		}
	}
	
	public virtual void Draw()
	{
		// Glow is drawn in every state, even None; base only during slides; hover, text and icon
		// only once Done.
		GUI.depth = 0;
		MenuOption option = default(MenuOption);
		for(var opi=0; opi < optionsCount; opi++)
		{
			option = options[opi] as MenuOption;
			if(option.gameObject.activeInHierarchy)
			option.DrawGlow();
		}
		switch(state)
		{
			case MenuStates.Enter:
			case MenuStates.Exit:
			{
				for(var opi=0; opi < optionsCount; opi++)
				{
					option = options[opi] as MenuOption;
					if(option.gameObject.activeInHierarchy)
					option.DrawBase();
				}
				break;
			}
			case MenuStates.Done:
			{
				for(var opi=0; opi < optionsCount; opi++)
				{
					option = options[opi] as MenuOption;
					if(option.gameObject.activeInHierarchy)
					{
						option.DrawBase();
						option.DrawHover();
						option.DrawText();
						option.DrawIcon();
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns the first selected option in sorted order, or null. Before returning, it resets
	/// pointer input, plays the select sound and advances the icon when there is one. It does not
	/// clear the option's selected flag.
	/// </summary>
	public virtual MenuOption GetSelectedOption()
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			if(option.IsSelected())
			{
				if(Platform.computer)
				Mouse.Reset();
				else
				VScreen.Reset();
				FXController.PlayFX(selectAudio);
				if((option.GetIcons().length) > 0)
				option.NextIcon();
				return option;
			}
		}
		return null;
	}
	
	public virtual void Enter()
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			option.Enter();
		}
		state = MenuStates.Enter;
	}
	
	/// <summary>
	/// An option reads the duration when its Enter runs, so set it beforehand.
	/// </summary>
	public virtual void SetEnterDuration(float enterDuration)
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			option.SetEnterDuration(enterDuration);
		}
	}
	
	public virtual void Exit()
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			option.Exit();
		}
		state = MenuStates.Exit;
	}
	
	public virtual void SetExitDuration(float exitDuration)
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			option.SetExitDuration(exitDuration);
		}
	}
	
	public virtual bool Done()
	{
		return state == MenuStates.Done;
	}
	
	public virtual void EnableAll()
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			option.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Only options marked sticky stay active.
	/// </summary>
	public virtual void DisableNoSticky()
	{
		for(var opi=0; opi < optionsCount; opi++)
		{
			var option = options[opi] as MenuOption;
			if(!option.sticky)
			option.gameObject.SetActive(false);
		}
	}
	
	public virtual UnityScript.Lang.Array GetOptions()
	{
		return options;
	}
	
}
