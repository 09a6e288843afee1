// Stand-in for the Boo runtime (Boo.Lang: ICallable, Hash; Boo.Lang.Runtime: RuntimeServices) as
// src/ calls it, written from its callers.
using System;
using System.Collections;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}

	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Numbers compare by value, whatever their types; bools and other objects by Equals.
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null)
				return a == null && b == null || (a is UnityEngine.Object ua ? ua == null : b is UnityEngine.Object ub && ub == null);
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		static bool IsNumber(object o) { return o is IConvertible c && c.GetTypeCode() >= TypeCode.Char && c.GetTypeCode() <= TypeCode.Decimal; }
	}
}
