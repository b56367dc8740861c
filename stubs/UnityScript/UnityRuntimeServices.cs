// Stand-in for the UnityScript/Boo runtime: the helpers compiled `for (x in obj)` loops call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return System.Array.Empty<object>().GetEnumerator();
			if (obj is IEnumerator enumerator) return enumerator;
			if (obj is IEnumerable enumerable) return enumerable.GetEnumerator();
			throw new InvalidCastException("Cannot iterate over " + obj.GetType() + ".");
		}

		// Writes a changed loop variable back to its collection; only value-type elements need it and the callers
		// iterate over Transforms, so there is nothing to write.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
