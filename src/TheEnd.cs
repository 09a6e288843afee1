/*
 * Runs the credits screen. It fades in from black, scrolls credits text chosen by the system
 * language, and draws fixed top and bottom bars over it. A click anywhere or Escape fades to black
 * over two seconds while the text fades out, then loads the last level in the build. Update and
 * OnGUI share state, st and escapeKeyPressed.
 */
using System;
using UnityEngine;
[Serializable]
public class TheEnd : MonoBehaviour
{
	public Texture txTop;
	public Texture txTop2x;
	public Texture txBottom;
	public Texture txBottom2x;
	private EndStates state;
	private float st;
	private Rect rcTop;
	private Rect rcBottom;
	private ScrollText scrollText;
	private bool escapeKeyPressed;
	private Rect screenRect;
	public TheEnd()
	{
	}
	public virtual void Awake()
	{
		SetupTextures();
		gameObject.audio.mute = (Preferences.instance.music == 1);
		iTween.CameraFadeAdd();
		float width = VScreen.width;
		float height = VScreen.height;
		rcTop = new Rect(0, 0, width, txTop.height);
		rcBottom = new Rect(0, (height - txTop.height), width, txTop.height);
		scrollText = ScrollText.NewInstance();
		string language = (Application.systemLanguage).ToString();
		// The text path is the language enum's name, for example Credits/Spanish.
		scrollText.LoadText(("Credits/" + language));
		screenRect = new Rect(0, 0, width, height);
	}
	public virtual void SetupTextures()
	{
		if (VScreen.retina)
		{
			// On retina screens the 2x texture is used when provided, otherwise the 1x one stays.
			txTop = (!txTop2x ? txTop : txTop2x);
			txBottom = (!txBottom2x ? txBottom : txBottom2x);
		}
		txTop2x = null;
		txBottom2x = null;
	}
	public virtual void Start()
	{
		iTween.CameraFadeFrom(1f, 2f);
	}
	public virtual void Update()
	{
		float elapsedTime = (Time.time - st);
		switch(state)
		{
			case EndStates.Exiting:
				// Text alpha falls from 1 to 0 over the same two seconds as the camera fade.
				scrollText.alpha = 1 - elapsedTime / 2f;
				if (elapsedTime > 2f)
				{
					state = EndStates.None;
					Application.LoadLevel(Application.levelCount - 1);
				}
				break;
		}
		scrollText.Scroll();
		// Captured here because OnGUI reads it; OnGUI clears it after use, so one release is
		// handled only once.
		escapeKeyPressed = Input.GetKeyUp(KeyCode.Escape);
	}
	public virtual void OnGUI()
	{
		switch(state)
		{
			case EndStates.Exiting:
				break;
			default:
				bool clicked;
				// A fully transparent button covers the whole screen, so any click counts.
				GUI.color = new Color(1, 1, 1, 0);
				clicked = GUI.Button(screenRect, string.Empty);
				GUI.color = new Color(1, 1, 1, 1);
				if (escapeKeyPressed || clicked)
				{
					iTween.CameraFadeTo(1f, 2f);
					// Once Exiting, the button is no longer drawn, so further clicks are ignored.
					state = EndStates.Exiting;
					st = Time.time;
				}
				break;
		}
		scrollText.DrawText();
		GUI.DrawTexture(rcTop, txTop);
		GUI.DrawTexture(rcBottom, txBottom);
		escapeKeyPressed = false;
	}
}
