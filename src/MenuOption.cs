/*
 * Base menu entry holding its text, position, focus and selection flags and an ordered icon list,
 * with an eased horizontal slide between origin ox and end ex. Awake gathers icons and Init loads
 * text by id. Menu then calls Enter or Exit and UpdateX each frame until Done. Drawing, rect and
 * offset methods are empty or return defaults here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;
	
[Serializable]
public class MenuOption : MonoBehaviour
{
	public int index;
	public string id;
	public float enterDuration;
	public float exitDuration;
	public float width;
	public float height;
	public float vSpace;
	public bool sticky;
	private string text;
	private UnityScript.Lang.Array iconTextures;
	private int currentIconIndex;
	private MenuOptionStates state = MenuOptionStates.None;
	private float ox;
	private float ex;
	private bool focused = false;
	private bool selected = false;
	private float x;
	private float y;
	private float vgap;
	private float dx;
	private float sx;
	private float dt;
	private float startTime;
	/// <summary>
	/// Defaults: 650x93 size, 99-pixel row step used by Menu layout, 1 s enter, 0.5 s exit.
	/// </summary>
	public MenuOption()
	{
		id = string.Empty;
		enterDuration = 1f;
		exitDuration = 0.5f;
		width = 650;
		height = 93;
		vSpace = 99;
	}
	
	public virtual int CompareIcons(MenuOptionIcon a, MenuOptionIcon b)
	{
		return a.index.CompareTo(b.index);
	}
	
	public virtual void Awake()
	{
		// Inactive children are skipped; textures follow icon index order.
		var icons = new List<MenuOptionIcon>();
		foreach(Transform t in transform)
		{
			if(t.gameObject.activeInHierarchy)
			{
				MenuOptionIcon icon = t.GetComponent(typeof(MenuOptionIcon)) as MenuOptionIcon;
				icons.Add(icon);
			}
		}
		icons.Sort(CompareIcons);
		iconTextures = new UnityScript.Lang.Array();
		foreach(MenuOptionIcon icon2 in icons)
		{
			iconTextures.push(icon2.texture);
			// Destroys only the MenuOptionIcon component, after its texture has been copied into
			// the list.
			UnityEngine.Object.Destroy(icon2);
		}
	}
	
	public virtual void Init()
	{
		// Text comes from Strings by id; resetting to None keeps Done false until a slide ends.
		text = Strings.instance.Get(id);
		state = MenuOptionStates.None;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void UpdateX()
	{
		switch(state)
		{
			case MenuOptionStates.Enter:
			case MenuOptionStates.Exit:
			{
				// Real time, so menus slide even while Time.timeScale is 0.
				var elapsed = Time.realtimeSinceStartup - startTime;
				// Clamping elapsed to dt makes the last frame use the full duration before state
				// turns Done.
				x = Utilities.EaseOutQuad(sx,dx,elapsed <= dt ? elapsed : dt,dt);
				if(elapsed >= dt)
				state = MenuOptionStates.Done;
				break;
			}
			case MenuOptionStates.Done:
			{
				break;
			}
		}
	}
	
	public virtual void Enter()
	{
		// Duration is read at call time, so SetEnterDuration must come first.
		dt = enterDuration;
		sx = ox;
		dx = ex - ox;
		startTime = Time.realtimeSinceStartup;
		state = MenuOptionStates.Enter;
	}
	
	public virtual void SetEnterDuration(float enterDuration)
	{
		this.enterDuration = enterDuration;
	}
	
	public virtual void Exit()
	{
		dt = exitDuration;
		sx = ex;
		dx = ox - ex;
		startTime = Time.realtimeSinceStartup;
		state = MenuOptionStates.Exit;
	}
	
	public virtual void SetExitDuration(float exitDuration)
	{
		this.exitDuration = exitDuration;
	}
	
	public virtual bool Done()
	{
		return state == MenuOptionStates.Done;
	}
	
	public virtual void DrawGlow()
	{
	}
	
	public virtual void DrawBase()
	{
	}
	
	public virtual void DrawHover()
	{
	}
	
	public virtual void DrawText()
	{
	}
	
	public virtual void DrawIcon()
	{
	}
	
	public virtual string GetId()
	{
		return id;
	}
	
	public virtual string GetText()
	{
		return text;
	}
	
	public virtual void SetText(string text)
	{
		this.text = text;
	}
	
	public virtual void SetFocused(bool focused)
	{
		this.focused = focused;
	}
	
	public virtual bool IsFocused()
	{
		return focused;
	}
	
	public virtual void SetSelected(bool selected)
	{
		this.selected = selected;
	}
	
	public virtual bool IsSelected()
	{
		return selected;
	}
	
	public virtual int GetIndex()
	{
		return index;
	}
	
	public virtual void SetIndex(int index)
	{
		this.index = index;
	}
	
	public virtual float GetX()
	{
		return x;
	}
	
	public virtual void SetX(float x)
	{
		this.x = x;
	}
	
	public virtual float GetY()
	{
		return y;
	}
	
	public virtual void SetY(float y)
	{
		this.y = y;
	}
	
	public virtual void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
	
	public virtual float GetHeight()
	{
		return height;
	}
	
	public virtual float GetWidth()
	{
		return width;
	}
	
	public virtual UnityScript.Lang.Array GetIcons()
	{
		return iconTextures;
	}
	
	public virtual Texture GetCurrentIcon()
	{
		// An index past the end falls back to 0; the list must hold at least one texture.
		var index = currentIconIndex >= iconTextures.length ? 0 : currentIconIndex;
		return iconTextures[index] as Texture;
	}
	
	public virtual int GetCurrentIconIndex()
	{
		return currentIconIndex;
	}
	
	public virtual void SetCurrentIconIndex(int index)
	{
		currentIconIndex = index;
	}
	
	public virtual void NextIcon()
	{
		// Wraps around: with three icons, 0 → 1 → 2 → 0; with none, it stays 0.
		currentIconIndex = currentIconIndex >= iconTextures.length - 1 ? 0 : currentIconIndex + 1;
	}
	
	public virtual float GetOriginX()
	{
		return ox;
	}
	
	/// <summary>
	/// Also snaps x, so the option rests at its origin until Enter.
	/// </summary>
	public virtual void SetOriginX(float ox)
	{
		this.ox = ox;
		x = ox;
	}
	
	public virtual float GetEndX()
	{
		return ex;
	}
	
	public virtual void SetEndX(float ex)
	{
		this.ex = ex;
	}
	
	public virtual void SetupTextures()
	{
	}
	
	public virtual void SetBaseRects(Rect leftRect, Rect centerRect, Rect rightRect)
	{
	}
	
	public virtual void SetHoverRects(Rect leftHoverRect, Rect centerHoverRect, Rect rightHoverRect)
	{
	}
	
	public virtual void SetGlowRects(Rect leftGlowRect, Rect centerGlowRect, Rect rightGlowRect)
	{
	}
	
	public virtual void SetButtonRect(Rect buttonRect)
	{
	}
	
	public virtual void SetLineOffset(float lineOffset)
	{
	}
	
	public virtual void SetLineWidth(float lineWidth)
	{
	}
	
	public virtual Rect GetIconRect()
	{
		return default(Rect);
	}
	
	public virtual float GetIconOffsetX()
	{
		return 0;
	}
	
	public virtual float GetIconOffsetY()
	{
		return 0;
	}
	
	public virtual void SetIconOffsetX(float iconOffsetX)
	{
	}
	
	public virtual void SetLeftHoverOffsetX(float leftHoverOffsetX)
	{
	}
	
	public virtual bool IsOddOption()
	{
		return false;
	}
	
	public virtual void UpdateText()
	{
	}
	
	public virtual void UpdateText2()
	{
	}
	
}
