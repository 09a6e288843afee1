/*
 * Draws a horizontal energy bar with the immediate-mode GUI and slides it on and off screen.
 * ApplyDamage lowers the target `percent` at once. Update then drains the shown `drawPercent`
 * toward it at `speed` points per second, refreshes the label, and calls DeathController while the
 * shown value is under 2. Enter and Exit set up a timed slide that Update advances and Done
 * reports. Reset, also run on player restart through the callback registered in Awake, refills
 * both values to 100.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
	
[Serializable]
public class Energy : MonoBehaviour
{
	public Texture baseLeft;
	public Texture baseLeft2x;
	public Texture baseCenter;
	public Texture baseCenter2x;
	public Texture baseRight;
	public Texture baseRight2x;
	public Texture bar;
	public Texture bar2x;
	public Texture bar2;
	public Texture bar22x;
	/// <summary>
	/// Points per second that the shown value drops while catching up; RestoreSpeed returns to it.
	/// </summary>
	private float DEFAULT_SPEED;
	private float x;
	private float y;
	private float w;
	/// <summary>
	/// Target energy in 0..100; `drawPercent` is what is shown and lags behind it.
	/// </summary>
	private float percent;
	private Rect baseLeftRect;
	private Rect baseCenterRect;
	private Rect baseRightRect;
	private Rect barRect;
	private Rect clipRect;
	private float speed;
	private float drawPercent;
	private EnergyStates state = EnergyStates.None;
	private float startTime;
	/// <summary>
	/// Slide endpoints: Awake sets ex to 422*scale and ox to its negative.
	/// </summary>
	private float ox;
	private float ex;
	private float sx;
	private float dx;
	private float dt;
	private GUIStyle style;
	private Rect textRect;
	private string text;
	private Color frontColor;
	private Color shadowColor;
	private bool applyingDamage = false;
	private bool visible;
	public Energy()
	{
		DEFAULT_SPEED = 50;
	}
	
	public virtual void Awake()
	{
		SetupTextures();
		// Factor 2 on retina doubles each pixel constant, e.g. w = 209 → 418.
		var retinaScale = !VScreen.retina ? 1 : 2;
		visible = true;
		speed = DEFAULT_SPEED;
		y = 47 * retinaScale;
		w = 209 * retinaScale;
		baseLeftRect = new Rect(0,y,baseLeft.width,baseLeft.height);
		// Stretches the center so left + center + right spans w plus a 15*scale overlap.
		baseCenterRect = new Rect(0,y,w - baseLeft.width - baseRight.width + (15 * retinaScale),baseCenter.height);
		baseRightRect = new Rect(0,y,baseRight.width,baseRight.height);
		barRect = new Rect(0,0,bar.width,bar.height);
		// Clip window; OnGUI narrows its width to reveal only the current share of the bar.
		clipRect = new Rect(0,y,bar.width,bar.height);
		ex = 422 * retinaScale;
		ox = -ex;
		PlayerController.instance.AddCallback(new Checkpoints.CallableAction(PlayerRestarted));
		style = new GUIStyle();
		var fontName = "Fonts/SpaceAge" + (!VScreen.retina ? "40" : "80");
		style.font = (Resources.Load(fontName) as Font);
		frontColor = new Color(1,1,1,1);
		shadowColor = new Color(0,0,0,1);
		textRect = new Rect(0,0,0,0);
	}
	
	/// <summary>
	/// On retina, swaps in each 2x texture that is assigned and keeps the 1x one otherwise. It then
	/// clears every 2x field on all platforms, so only the chosen set stays referenced.
	/// </summary>
	public virtual void SetupTextures()
	{
		if(VScreen.retina)
		{
			baseLeft = !baseLeft2x ? baseLeft : baseLeft2x;
			baseCenter = !baseCenter2x ? baseCenter : baseCenter2x;
			baseRight = !baseRight2x ? baseRight : baseRight2x;
			bar = !bar2x ? bar : bar2x;
			bar2 = !bar22x ? bar2 : bar22x;
		}
		baseLeft2x = null;
		baseCenter2x = null;
		baseRight2x = null;
		bar2x = null;
		bar22x = null;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void RestoreSpeed()
	{
		speed = DEFAULT_SPEED;
	}
	
	public virtual void SetSpeed(float speed)
	{
		this.speed = speed;
	}
	
	public virtual void PlayerRestarted()
	{
		Reset();
	}
	
	public virtual void Update()
	{
		// True only while the shown value is above the target; OnGUI also uses it to pick bar2.
		applyingDamage = drawPercent > percent;
		if(applyingDamage)
		{
			// At speed 50 and deltaTime 0.02, drops 1 point per frame; the step is not capped at
			// percent, so the shown value can land up to one step below the target.
			drawPercent -= Time.deltaTime * speed;
			drawPercent = drawPercent <= 0 ? 0 : drawPercent;
			// Floored label, e.g. 69.7 → "69%"; its width is remeasured because the digit count
			// changes.
			text = string.Empty + Mathf.FloorToInt(drawPercent) + "%";
			var ts = style.CalcSize(new GUIContent(text));
			textRect.width = ts.x;
		}
		// Real time keeps slides moving even when Time.timeScale is 0.
		var elapsed = Time.realtimeSinceStartup - startTime;
		switch(state)
		{
			case EnergyStates.Enter:
			case EnergyStates.Exit:
				// Elapsed is clamped to dt so the final frame uses the full duration; afterwards
				// visible stays true only after Enter, so Exit hides the bar.
				x = Utilities.EaseOutQuad(sx,dx,elapsed <= dt ? elapsed : dt,dt);
				if(elapsed >= dt)
				{
					visible = state == EnergyStates.Enter;
					state = EnergyStates.Done;
				}
				break;
			case EnergyStates.Done:
				break;
		}
		// Runs every frame regardless of slide state, so the call repeats while the value stays
		// under 2, unless the player is dying or the level is completed.
		if(drawPercent < 2)
		{
			if(!PlayerController.instance.Dying())
			{
				if(!Game.instance.levelCompleted)
				DeathController.instance.EnergyExhausted();
			}
		}
	}
	
	public virtual void OnGUI()
	{
		if(!visible) { return; }
		var retinaScale = VScreen.ppu;
		baseLeftRect.x = x;
		GUI.DrawTexture(baseLeftRect,baseLeft);
		baseCenterRect.x = x + baseLeftRect.width;
		GUI.DrawTexture(baseCenterRect,baseCenter);
		baseRightRect.x = baseCenterRect.x + baseCenterRect.width;
		GUI.DrawTexture(baseRightRect,baseRight);
		// Window starts 8*scale inside the left cap, and its width is 8*scale plus drawPercent's
		// share of w.
		clipRect.x = baseLeftRect.x + (8 * retinaScale);
		clipRect.width = (8 * retinaScale) + (w * drawPercent / 100);
		GUI.BeginGroup(clipRect);
		{
			// Shifts the bar left by the missing share so its right end stays in view: with scale
			// 1, w 209 and 50%, clip width is 112.5 and barRect.x is -112.5; at 100% it is -8.
			barRect.x = -(8 * retinaScale) - (w - clipRect.width + (8 * retinaScale));
			GUI.DrawTexture(barRect,!applyingDamage ? bar : bar2);
		}
		GUI.EndGroup();
		// Centers the label on x + 10*scale + w/2.
		textRect.x = x + (10 * retinaScale) + (w / 2f) - (textRect.width / 2f);
		textRect.y = 12 * retinaScale;
		// Shadow only on computer; the front label is then drawn 2*scale up and left of it.
		if(Platform.computer)
		{
			style.normal.textColor = shadowColor;
			GUI.Label(textRect,text,style);
		}
		textRect.x = textRect.x - (2 * retinaScale);
		textRect.y = textRect.y - (2 * retinaScale);
		style.normal.textColor = frontColor;
		GUI.Label(textRect,text,style);
	}
	
	public virtual void Reset()
	{
		// Setting both values to 100 stops any drain in progress; label height is measured only
		// here.
		percent = drawPercent = 100;
		text = string.Empty + Mathf.FloorToInt(drawPercent) + "%";
		var ts = style.CalcSize(new GUIContent(text));
		textRect.width = ts.x;
		textRect.height = ts.y;
	}
	
	/// <summary>
	/// Clamped at 0 below; negative damage raises percent with no upper clamp.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		percent -= damage;
		percent = percent >= 0 ? percent : 0;
	}
	
	/// <summary>
	/// One-second slide from ox to ex; visible is set first so the bar shows while sliding in.
	/// </summary>
	public virtual void Enter()
	{
		sx = ox;
		dx = ex - ox;
		dt = 1f;
		startTime = Time.realtimeSinceStartup;
		state = EnergyStates.Enter;
		visible = true;
	}
	
	/// <summary>
	/// Half-second slide back; the bar stays visible until Update finishes it.
	/// </summary>
	public virtual void Exit()
	{
		sx = ex;
		dx = ox - ex;
		dt = 0.5f;
		startTime = Time.realtimeSinceStartup;
		state = EnergyStates.Exit;
		visible = true;
	}
	
	public virtual bool Done()
	{
		return state == EnergyStates.Done;
	}
	
}
