/*
 * Shows an on-screen frame-rate meter. Update counts frames, and every updateInterval seconds of
 * real time turns the count into fps, tracking the maximum, a running average and a lag count.
 * OnGUI draws those four numbers in a row near the bottom of the screen.
 */
using UnityEngine;

[System.Serializable]
public class Stats : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	private double lastInterval;
	private int frames = 0;
	private float fps;
	
	public float dangerfps = 50.0f;
	
	private Rect rect;
	private Rect avgrect;
	private Rect maxrect;
	private Rect lagsrect;
	private Font font;
	
	private float maxfps;
	private float avgsum;
	private float avgfps;
	private int samples;
	
	private int lags = 0;
	
	public virtual void Awake() 
	{
		string fontPath = "Fonts/Arial24";
		font = Resources.Load(fontPath) as Font;
		if(!font)
			Debug.Log ("Warning: " + fontPath + " not found in Assets/Resources/" );
	}
	
	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
				
		float y = VScreen.height - 35;
		
		rect = new Rect (10, y, 50, 35);
		avgrect = new Rect (rect.x + 60, y, rect.width, rect.height);
		maxrect = new Rect (avgrect.x + 60, y, rect.width, rect.height);
		lagsrect = new Rect (maxrect.x + 60, y, rect.width, rect.height);
	}
	
	public virtual void OnGUI()
	{
		GUI.skin.font = font;
		
		GUI.contentColor = fps > dangerfps ? Color.white : Color.red;
		GUI.Label(rect, "" + (fps).ToString("f2"));
		
		GUI.contentColor = Color.yellow;
		GUI.Label(avgrect, "" + avgfps.ToString("f2"));
		
		GUI.contentColor = Color.green;
		GUI.Label(maxrect, "" + maxfps.ToString("f2"));
		
		GUI.contentColor = Color.red;
		GUI.Label(lagsrect, "" + lags);
	}
	
	public virtual void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval )
		{
			// For example, 31 frames over 0.52 s gives about 59.6 fps. realtimeSinceStartup keeps
			// the reading independent of time scale.
			fps = (float)(frames / (timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;
			if(fps > maxfps)
				maxfps = fps;
			// A sample at or below dangerfps counts as one lag, and OnGUI also draws the current
			// value in red.
			if(fps <= dangerfps)
				++lags;
			avgsum += fps;
			// The average is taken over samples, not frames, so each interval weighs the same.
			avgfps = avgsum / ++samples;
		}
	}
}
