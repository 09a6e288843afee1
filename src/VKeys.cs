/*
 * Draws four on-screen arrow keys and turns finger touches inside them into Keyboard's static
 * pressed flags. Awake sizes and places the keys from the screen's pixels-per-unit, mirrored when
 * leftHanded is false. Each frame Update reads fingers and writes the flags, and OnGUI draws
 * pressed keys opaque and the rest at a lower alpha. Setting the object's tag to "0" disables the
 * keys, and Awake sets it to "1".
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class VKeys : MonoBehaviour
{
	public Texture leftTexture;
	public Texture leftTexture2x;
	public Texture rightTexture;
	public Texture rightTexture2x;
	public Texture upTexture;
	public Texture upTexture2x;
	public Texture downTexture;
	public Texture downTexture2x;
	public bool leftHanded;
	private Rect leftRect;
	private Rect rightRect;
	private Rect upRect;
	private Rect downRect;
	/// <summary>
	/// Only Active reads input and draws; None does nothing.
	/// </summary>
	private RVKeysStates state;
	private Keyboard keyboard;
	private int rf;
	private float st;
	private float alpha;
	private bool left;
	private bool right;
	private bool up;
	private bool down;
	private Vector2 touchPosition;
	/// <summary>
	/// Alpha of keys that are idle or disabled.
	/// </summary>
	private float minAlpha;
	public VKeys()
	{
		leftHanded = true;
		minAlpha = 0.3f;
	}
	public virtual void Awake()
	{
		SetupTextures();
		// All sizes scale by rf; each key is 128*rf square.
		rf = VScreen.ppu;
		state = RVKeysStates.Active;
		float width = VScreen.width;
		float height = VScreen.height;
		// With rf 2 on a 2048x1536 screen, left sits at (40, 1200), right at x 316, down at x 1752
		// on the same row, and up at y 934 above down.
		leftRect = new Rect((20 * rf), (height - 40 * rf - (128 * rf)), (128 * rf), (128 * rf));
		rightRect = new Rect((leftRect.x + leftRect.width + 10 * rf), leftRect.y, (128 * rf), (128 * rf)
		);
		downRect = new Rect((width - (128 * rf) - (20 * rf)), leftRect.y, (128 * rf), (128 * rf))
		;
		upRect = new Rect(downRect.x, (downRect.y - downRect.height - (5 * rf)), (128 * rf), (128 
			* rf));
		// Mirrors the layout: up and down move to the left column, right goes to the old down
		// column, and left goes 10*rf to right's left.
		if (!leftHanded)
		{
			rightRect.x = downRect.x;
			upRect.x = leftRect.x;
			downRect.x = leftRect.x;
			leftRect.x = (rightRect.x - 10 * rf - leftRect.width);
		}
		// "1" enables the keys; anything setting "0" disables them.
		gameObject.tag = "1";
		alpha = minAlpha;
	}
	public virtual void SetupTextures()
	{
		if (VScreen.retina)
		{
			leftTexture = (!leftTexture2x ? leftTexture : leftTexture2x);
			rightTexture = (!rightTexture2x ? rightTexture : rightTexture2x);
			upTexture = (!upTexture2x ? upTexture : upTexture2x);
			downTexture = (!downTexture2x ? downTexture : downTexture2x);
		}
		leftTexture2x = null;
		rightTexture2x = null;
		upTexture2x = null;
		downTexture2x = null;
	}
	public virtual void Update()
	{
		switch(state)
		{
			case RVKeysStates.None:
				break;
			case RVKeysStates.Active:
				if (gameObject.tag == "0")
				{
					// While disabled, every flag is cleared so no key stays held.
					left = right = down = up = false;
				}
				else
				{
					int fingersDownCount = VScreen.FingersDownCount();
					if (fingersDownCount == 0)
					{
						// With no fingers down, every key goes back to the idle alpha.
						alpha = minAlpha;
						left = right = down = up = false;
					}
					else
					{
						left = VScreen.FingerDownInRect(leftRect);
						right = VScreen.FingerDownInRect(rightRect);
						up = VScreen.FingerDownInRect(upRect);
						down = VScreen.FingerDownInRect(downRect);
					}
				}
				// The flags are written every Active frame, including false, so releases reach
				// Keyboard too.
				Keyboard.leftPressed = left;
				Keyboard.rightPressed = right;
				Keyboard.downPressed = down;
				Keyboard.upPressed = up;
				break;
			default:
				break;
		}
	}
	public virtual void OnGUI()
	{
		// Disabled keys are all drawn at minAlpha regardless of input.
		bool disabled = gameObject.tag == "0";
		switch(state)
		{
			case RVKeysStates.None:
				return;
			case RVKeysStates.Active:
				// A pressed key is fully opaque; otherwise it uses the shared alpha.
				float leftAlpha = disabled ? minAlpha : (left ? 1f : alpha);
				// Only the alpha channel of GUI.color changes; the RGB stays.
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, leftAlpha);
				GUI.DrawTexture(leftRect, leftTexture);
				float rightAlpha = disabled ? minAlpha : (right ? 1f : alpha);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, rightAlpha);
				GUI.DrawTexture(rightRect, rightTexture);
				float upAlpha = disabled ? minAlpha : (up ? 1f : alpha);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, upAlpha);
				GUI.DrawTexture(upRect, upTexture);
				float downAlpha = disabled ? minAlpha : (down ? 1f : alpha);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, downAlpha);
				GUI.DrawTexture(downRect, downTexture);
				break;
			default:
				break;
		}
	}
}
