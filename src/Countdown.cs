/*
 * Shows a three-two-one countdown before play. Enter sets the count to 3 and the state to
 * Counting, Update lowers the count once a second and plays a tick clip, and OnGUI draws the
 * current digit over a spinning background. When the count reaches 0 it marks the game started,
 * unpauses the HUD timer and fades the screen clear. After a half-second Exit fade the state
 * becomes Done and level music starts. Callers poll Counting and Done, and call Exit to hide it.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class Countdown : MonoBehaviour
{
	[NonSerialized]
	public static Countdown instance;

	public Texture background;

	public Texture background2x;

	public Texture n3;

	public Texture n32x;

	public Texture n2;

	public Texture n22x;

	public Texture n1;

	public Texture n12x;

	public AudioClip nAudio;

	public AudioClip goAudio;

	public float haloSpeed = 20f;

	private CountdownStates state;

	private float x;

	private float st;

	private int count;

	private Rect rect;

	private RectOffset offset;

	private Texture current;

	private Texture old;

	private UnityScript.Lang.Array textures;

	private Vector2 pivot;

	private Matrix4x4 matrix;

	private float angle;

	private float diff;

	private float angleInc;

	public virtual void Awake()
	{
		Countdown.instance = this;
		// Must run before the rect is built, since n3 may be swapped for its 2x texture here.
		this.SetupTextures();
		// The background and every digit are stretched into this one rect of n3's size, centered
		// on the virtual screen.
		this.rect = new Rect(VScreen.center.x - this.n3.width / 2f, VScreen.center.y - this.n3.height / 2f, this.n3.width, this.n3.height);
		this.pivot = new Vector2(VScreen.center.x, VScreen.center.y);
		this.matrix = GUI.matrix;
		// Indexed by the remaining count, so index 2 is n2 and index 3 is n3.
		this.textures = new UnityScript.Lang.Array();
		this.textures.push(this.n1);
		this.textures.push(this.n1);
		this.textures.push(this.n2);
		this.textures.push(this.n3);
	}

	public virtual void SetupTextures()
	{
		if (VScreen.retina)
		{
			// A 2x texture is used only when it is assigned, and the 2x fields are cleared
			// afterwards either way.
			this.background = (!this.background2x) ? this.background : this.background2x;
			this.n3 = (!this.n32x) ? this.n3 : this.n32x;
			this.n2 = (!this.n22x) ? this.n2 : this.n22x;
			this.n1 = (!this.n12x) ? this.n1 : this.n12x;
		}
		this.background2x = null;
		this.n32x = null;
		this.n22x = null;
		this.n12x = null;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float elapsed = Time.time - this.st;
		if (this.state != CountdownStates.Counting)
		{
			if (this.state == CountdownStates.Exit)
			{
				// Matches OnGUI, whose alpha of 1 - 2*elapsed reaches 0 at 0.5 seconds.
				if (elapsed >= 0.5f)
				{
					this.state = CountdownStates.Done;
					this.st = Time.time;
					MusicController.instance.PlayLevel();
				}
			}
		}
		else if (elapsed >= 1f - this.diff)
		{
			// Example from Enter at t=0: at t=1 it shows n2, at t=2 it shows n1, and at t=3 it
			// reaches 0, plays goAudio and enters Exit.
			this.count--;
			this.st = Time.time;
			this.diff = 0f;
			if (this.count == 0)
			{
				this.state = CountdownStates.Exit;
				Game.instance.started = true;
				HUD.instance.timer.SetPaused(false);
				Game.instance.FadeToClear();
			}
			else
			{
				this.current = (textures[this.count] as Texture);
				this.old = (textures[this.count + 1] as Texture);
			}
			FXController.PlayFX((this.count <= 0) ? this.goAudio : this.nAudio);
		}
	}

	public virtual void OnGUI()
	{
		float elapsed = Time.time - this.st;
		if (this.state != CountdownStates.Counting)
		{
			if (this.state == CountdownStates.Exit)
			{
				float alpha = (1f - elapsed * 2f >= 0f) ? (1f - elapsed * 2f) : 0f;
				Color color = GUI.color;
				color.a = alpha;
				GUI.color = color;
			}
		}
		else
		{
			Color color = GUI.color;
			color.a = 0.5f;
			GUI.color = color;
		}
		if (this.state == CountdownStates.Counting || this.state == CountdownStates.Exit)
		{
			// With haloSpeed 20 this is 10 degrees per second. The two background layers turn by
			// about +angle and -angle, so they spin opposite ways, and each rotation is undone on
			// GUI.matrix before the next draw.
			this.angleInc = 0.5f * Time.deltaTime * this.haloSpeed;
			GUIUtility.RotateAroundPivot(this.angle, this.pivot);
			GUI.DrawTexture(this.rect, this.background);
			GUIUtility.RotateAroundPivot(-this.angle, this.pivot);
			GUIUtility.RotateAroundPivot(-this.angle + this.angleInc, this.pivot);
			GUI.DrawTexture(this.rect, this.background);
			GUIUtility.RotateAroundPivot(this.angle - this.angleInc, this.pivot);
			if (!Game.instance.paused)
			{
				this.angle += this.angleInc;
			}
		}
		if (this.state == CountdownStates.Counting)
		{
			Color color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			GUI.DrawTexture(this.rect, this.current);
		}
		// Leaves GUI.color opaque after this call.
		Color color2 = GUI.color;
		color2.a = 1f;
		GUI.color = color2;
	}

	public virtual void Enter()
	{
		MusicController.instance.Stop();
		HUD.instance.timer.SetPaused(true);
		FXController.PlayFX(this.nAudio);
		this.current = this.n3;
		this.old = null;
		this.count = 3;
		this.st = Time.time;
		this.state = CountdownStates.Counting;
	}

	public virtual void Exit()
	{
		this.state = CountdownStates.None;
	}

	public virtual bool Done()
	{
		return this.state == CountdownStates.Done;
	}

	/// <summary>
	/// Stays true through the half-second exit fade as well as the count.
	/// </summary>
	public virtual bool Counting()
	{
		bool result;
		if (this.state != CountdownStates.Counting)
		{
			result = (this.state == CountdownStates.Exit);
		}
		else
		{
			result = true;
		}
		return result;
	}
}
