// Stand-in for the UnityScript compiler's runtime helpers (UnityRuntimeServices) that src/ calls.
using System.Collections;

public static class UnityRuntimeServices
{
	public static IEnumerator GetEnumerator(object obj)
	{
		return obj is IEnumerable e ? e.GetEnumerator() : new object[] { obj }.GetEnumerator();
	}

	// Writes a value type back into the collection being walked; reference values need nothing.
	public static void Update(IEnumerator e, object current) { }
}
