// Stand-in for the UnityScript runtime library (UnityScript.Lang: Array, Extensions,
// UnityBuiltins, UnityRuntimeServices) as src/ calls it, written from its callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// UnityScript's growable, untyped array.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(IEnumerable values)
		{
			foreach (var v in values)
				items.Add(v);
		}

		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public int push(object value) { items.Add(value); return items.Count; }
		public int Push(object value) { return push(value); }
		public int Add(object value) { return push(value); }
		public object Shift()
		{
			var first = items[0];
			items.RemoveAt(0);
			return first;
		}
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }
	}

	public static class Extensions
	{
		public static int get_length(string s) { return s.Length; }
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityBuiltins
	{
		// As UnityScript's parseInt: the leading integer of the text, 0 when there is none.
		public static int parseInt(string value)
		{
			value = value.Trim();
			int end = 0;
			if (end < value.Length && (value[end] == '-' || value[end] == '+'))
				end++;
			while (end < value.Length && char.IsDigit(value[end]))
				end++;
			int.TryParse(value.Substring(0, end), out int result);
			return result;
		}
		public static int parseInt(float value) { return (int)value; }
	}
}

namespace UnityScript
{
}
