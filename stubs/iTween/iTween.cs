// Stand-in for the iTween plug-in as src/ calls it (CameraFadeAdd/To/From, RotateTo, FadeTo with
// their argument tables), written from its callers. Not iTween's code: each tween is an iTween
// component that moves its value over time, scaled unless "ignoretimescale" is set.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;
	float from;
	float to;
	float time;
	float elapsed;
	bool realTime;
	Quaternion rotationFrom;
	Quaternion rotationTo;
	string kind;
	public float alpha;

	static float Arg(IDictionary args, string key, float otherwise)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	static iTween Fade { get { return cameraFade ? cameraFade.GetComponent<iTween>() : null; } }

	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<iTween>().kind = "fade";
		}
		return cameraFade;
	}

	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(new Hashtable { { "amount", amount }, { "time", time } }); }

	public static void CameraFadeTo(IDictionary args)
	{
		var fade = CameraFadeAdd().GetComponent<iTween>();
		fade.Begin(fade.alpha, Arg(args, "amount", 0), Arg(args, "time", 1), args.Contains("ignoretimescale") && (bool)args["ignoretimescale"]);
	}

	public static void CameraFadeFrom(float amount, float time) { CameraFadeFrom(new Hashtable { { "amount", amount }, { "time", time } }); }

	public static void CameraFadeFrom(IDictionary args)
	{
		var fade = CameraFadeAdd().GetComponent<iTween>();
		fade.Begin(Arg(args, "amount", 0), fade.alpha, Arg(args, "time", 1), args.Contains("ignoretimescale") && (bool)args["ignoretimescale"]);
	}

	/// <summary>
	/// Only rotation, x, y, z, time and ignoretimescale are read; keys such as delay, easetype and
	/// oncomplete are ignored, though iTween honours them.
	/// </summary>
	public static void RotateTo(GameObject target, IDictionary args)
	{
		var e = target.transform.eulerAngles;
		var to = args.Contains("rotation") ? (Vector3)args["rotation"] : new Vector3(Arg(args, "x", e.x), Arg(args, "y", e.y), Arg(args, "z", e.z));
		var tween = Add(target, "rotate");
		tween.rotationFrom = target.transform.rotation;
		tween.rotationTo = Quaternion.Euler(to);
		tween.Begin(0, 1, Arg(args, "time", 1), args.Contains("ignoretimescale") && (bool)args["ignoretimescale"]);
	}

	// Fades the alpha of the object's renderers' materials, its children's too.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		var tween = Add(target, "alpha");
		var r = target.renderer ?? (Renderer)target.GetComponentInChildren(typeof(Renderer));
		tween.Begin(r ? r.material.color.a : 1, alpha, time, false);
	}

	// Stops the tween of that kind still running on the object, as iTween does, then adds the new one.
	static iTween Add(GameObject target, string kind)
	{
		foreach (iTween running in target.GetComponents(typeof(iTween)))
			if (running.kind == kind)
			{
				running.enabled = false;
				Destroy(running);
			}
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		return tween;
	}

	void Begin(float from, float to, float time, bool realTime)
	{
		this.from = from;
		this.to = to;
		this.time = time;
		this.realTime = realTime;
		elapsed = 0;
		Step(0);
	}

	void Step(float dt)
	{
		elapsed += dt;
		// Values move linearly, while iTween eases with easeOutExpo unless another easetype is
		// given.
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		float value = from + (to - from) * t;
		if (kind == "fade")
			alpha = value;
		else if (kind == "rotate")
			transform.rotation = Quaternion.Slerp(rotationFrom, rotationTo, value);
		else if (kind == "alpha")
			foreach (var child in Host.Subtree(gameObject))
				foreach (var m in child.renderer ? child.renderer.materials : new Material[0])
				{
					var c = m.color;
					c.a = value;
					m.color = c;
				}
		if (t >= 1 && kind != "fade")
			Destroy(this);
	}

	void Update()
	{
		Step(realTime ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	void OnGUI()
	{
		if (kind == "fade" && alpha > 0)
			GUI.RecordFade(alpha);
	}
}
