// Stand-in for the Unity 4 player loop: the scene list, scene loading, message dispatch by name and
// the frame order (Awake, OnEnable, Start, FixedUpdate and physics, Update, LateUpdate, OnGUI,
// Destroy, LoadLevel). Not Unity's code: the host program (example/, tests/) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1;
		internal static int loadedLevel = -1;
		public static bool quit;
		public static Action<GameObject> beforeWake;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void ClearScenes() { scenes.Clear(); }
		internal static int sceneCount { get { return scenes.Count; } }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : string.Empty; }

		internal static void RequestLoad(int index) { pendingLevel = index; }
		internal static void RequestLoad(string name) { pendingLevel = scenes.FindIndex(s => s.Key == name); }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		// Makes a GameObject (and what it holds) an asset kept out of the scene, as a prefab is.
		public static GameObject Prefab(GameObject go)
		{
			foreach (var t in Subtree(go))
				objects.Remove(t.gameObject);
			return go;
		}

		// Loads a scene now: every object not kept is destroyed, the scene is built, then woken.
		public static void LoadLevel(int index)
		{
			pendingLevel = -1;
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null && !go.keep)
					DestroyNow(go);
			loadedLevel = index;
			var before = new HashSet<GameObject>(objects);
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			var created = objects.Where(o => !before.Contains(o)).ToList();
			if (beforeWake != null)
				foreach (var go in created)
					beforeWake(go);
			foreach (var go in created)
				if (go.activeInHierarchy)
					foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
						if (!b.awoken)
							WakeBehaviour(b);
		}

		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				DestroyNow(go);
			objects.Clear();
			toDestroy.Clear();
			delayed.Clear();
			pendingLevel = -1;
			loadedLevel = -1;
			quit = false;
			Time.Reset();
			Input.Reset();
		}

		// Runs one frame of 1/60 s, in Unity's order.
		public static void Frame()
		{
			Time.Advance();
			RunStarts();
			Time.fixedTime += Time.deltaTime;
			while (Time.fixedTime >= Time.fixedDeltaTime * 0.999f && Time.timeScale > 0)
			{
				Time.fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			Broadcast("LateUpdate");
			GUI.RunEvents();
			foreach (var due in delayed.Where(d => d.Value <= Time.time).ToList())
			{
				delayed.Remove(due);
				Destroy(due.Key);
			}
			foreach (var obj in toDestroy.ToArray())
				DestroyNow(obj);
			toDestroy.Clear();
			if (pendingLevel >= 0)
				LoadLevel(pendingLevel);
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (var b in Live())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		internal static void Broadcast(string message, object value = null)
		{
			foreach (var b in Live())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message, value);
		}

		// Enabled, awoken behaviours of active scene objects, in creation order.
		internal static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour b && !b.destroyed && b.enabled && b.awoken)
							list.Add(b);
			return list;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go, bool recursive)
		{
			var list = new List<MonoBehaviour>();
			foreach (var t in recursive ? Subtree(go) : new List<Transform> { go.transform })
				foreach (var c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed)
						list.Add(b);
			return list;
		}

		internal static List<Transform> Subtree(GameObject go)
		{
			var list = new List<Transform> { go.transform };
			for (int i = 0; i < list.Count; i++)
				list.AddRange(list[i].children);
			return list;
		}

		internal static void Wake(GameObject go)
		{
			if (building || !objects.Contains(go.transform.root.gameObject))
				return;
			// Children wake before the objects that hold them.
			foreach (var b in Behaviours(go, true).Reverse().ToList())
				if (b.gameObject.activeInHierarchy)
				{
					if (!b.awoken)
						WakeBehaviour(b);
					else if (b.enabled)
						Call(b, "OnEnable");
				}
		}

		internal static void WakeBehaviour(MonoBehaviour b)
		{
			if (!objects.Contains(b.gameObject))
				return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed)
				Call(b, "OnEnable");
		}

		// Calls a method by name on an object, at any access level, as Unity's messages do.
		public static bool Call(object target, string name, object value = null)
		{
			var type = target.GetType();
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out var method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1)
						.OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				methods[key] = method;
			}
			if (method == null)
				return false;
			try
			{
				// The method's return value is thrown away, so a Start or other message written as
				// an IEnumerator never runs its body in this stub, unlike Unity, which runs such a
				// Start as a coroutine.
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static Type FindType(string name)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				var type = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
				if (type != null)
					return type;
			}
			return null;
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		// Destroys after that much game time, at the end of a frame.
		internal static void Destroy(Object obj, float t)
		{
			delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (var b in Behaviours(go, true))
				{
					// Loading a level here sends no OnLevelWasLoaded message to the behaviours
					// that survive or are built, unlike Unity 4, which sends it once the new scene
					// is loaded.
					if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
						Call(b, "OnDisable");
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				foreach (var t in Subtree(go))
				{
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components)
						c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parentValue?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				// A MonoBehaviour destroyed on its own gets only OnDestroy here; Unity first calls
				// OnDisable when the behaviour is enabled on an active object.
				if (c is MonoBehaviour b && b.awoken)
					Call(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<object, object>();
			var copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Object)pair.Value, map);
			if (!building)
				Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelfValue = original.activeSelfValue;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var cc = (Component)Activator.CreateInstance(c.GetType());
					cc.owner = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			foreach (var child in original.transform.children)
			{
				var cc = CloneTree(child.gameObject, map);
				cc.transform.parentValue = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		internal static void CopyFields(Object from, Object to, Dictionary<object, object> map)
		{
			bool script = from is MonoBehaviour || from is ScriptableObject;
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value != null && map != null && map.TryGetValue(value, out var mapped))
				return mapped;
			// Only arrays get their own copy; a List or a plain serializable class is left as the
			// same instance in original and clone, unlike Unity's Instantiate, which gives the
			// clone its own copy of serialized lists and classes.
			if (value is System.Array array && !(value is string))
			{
				var copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
