// Stand-in for Unity 4's audio, animation, particles, cameras, lights, renderers and materials as
// src/ calls them, written from its callers. Not Unity's code: they keep their state (playing,
// muted, emitting, enabled, colour, ...) and nothing is heard or drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AudioClip : Object
	{
		public float length = 2f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool ignoreListenerVolume;
		public float volume = 1;
		public float pitch = 1;
		public float minDistance = 1;
		public float panLevel = 1;
		bool playing;
		bool paused;
		float played;
		float since;

		// Plays until the clip's length has gone by (in real time), or for ever when looping.
		public bool isPlaying
		{
			get
			{
				if (!playing)
					return false;
				// With no clip this stays true until Stop, while Unity plays nothing and reports
				// false; the clip's length is not divided by pitch here, though in Unity pitch
				// changes how fast a clip plays.
				if (paused || loop || clip == null)
					return !paused && playing;
				return played + Time.realtimeSinceStartup - since < clip.length;
			}
		}

		public float time { get { return paused ? played : played + Time.realtimeSinceStartup - since; } }

		public void Play()
		{
			playing = true;
			paused = false;
			played = 0;
			since = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = paused = false; }

		public void Pause()
		{
			if (playing && !paused)
			{
				played += Time.realtimeSinceStartup - since;
				paused = true;
			}
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 1f; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public List<AnimationState> states = new List<AnimationState>();
		AnimationState playingState;
		float since;

		AnimationState State(string name)
		{
			if (states.Count == 0)
				states.Add(new AnimationState { name = clip != null ? clip.name : "default", clip = clip });
			return name == null ? states[0] : states.FirstOrDefault(s => s.name == name);
		}

		public AnimationState this[string name] { get { return State(name); } }
		public IEnumerator GetEnumerator() { State(null); return states.ToList().GetEnumerator(); }

		// A state plays for its length divided by its speed, or for ever when it loops.
		public bool isPlaying
		{
			get
			{
				if (playingState == null)
					return false;
				var mode = playingState.wrapMode != WrapMode.Default ? playingState.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
					return true;
				return playingState.time + (Time.time - since) * playingState.speed < playingState.length;
			}
		}

		public bool Play() { return Play(null); }

		public bool Play(string name)
		{
			var state = State(name);
			if (state == null)
				return false;
			if (playingState != state)
				state.time = 0;
			playingState = state;
			state.enabled = true;
			since = Time.time;
			return true;
		}

		public void Stop()
		{
			if (playingState != null)
				playingState.enabled = false;
			playingState = null;
		}

		public void Rewind()
		{
			foreach (var s in states)
				s.time = 0;
			since = Time.time;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// isPlaying stays true until Stop even with loop false, whereas Unity's non-looping system
		/// stops by itself once its duration has passed and its particles are gone.
		/// </summary>
		public bool isPlaying;
		public bool loop = true;
		public float duration = 1f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool useWorldSpace;
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The enabled camera tagged MainCamera, as Unity finds it.
		public static Camera main
		{
			get
			{
				foreach (var go in Host.objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy && go.tag == "MainCamera")
					{
						var cam = go.camera;
						if (cam != null && cam.enabled)
							return cam;
					}
				return null;
			}
		}

	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return textureOffsets.TryGetValue(propertyName, out var o) ? o : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Vector3 size = Vector3.one;
		bool instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; instanced = false; }
		}

		// Reading material(s) gives this renderer its own " (Instance)" copies, as Unity does.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
					instanced = true;
				}
				return sharedMaterials.ToArray();
			}
			set { sharedMaterials = value.ToArray(); instanced = true; }
		}

		public Material material
		{
			get
			{
				if (sharedMaterials.Length == 0)
					sharedMaterials = new[] { new Material { name = "Default-Diffuse" } };
				return materials[0];
			}
			set { sharedMaterials = new[] { value }; instanced = true; }
		}

		/// <summary>
		/// A box of lossyScale times size around the position, ignoring rotation, where Unity's
		/// bounds enclose the actual mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size)); } }
	}

	public class MeshRenderer : Renderer { }
	public class Projector : Behaviour { }
}
