// Stand-in for the UnityScript/Boo runtime: the dynamic operators converted code calls (string +, ==, casts, unboxing).
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, ToText(rhs));
		}

		// Numbers (any boxed numeric type or enum) by value; a null side asks the other side's Equals(null),
		// so an engine object that counts itself as null compares equal to null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsReal(lhs) || IsReal(rhs))
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
			}
			return lhs.Equals(rhs);
		}

		// Converts numbers, strings and enums to the asked type; anything else comes back as it was.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum)
			{
				if (value is string s) return Enum.Parse(toType, s, true);
				if (IsNumber(value)) return Enum.ToObject(toType, Convert.ToInt64(value, CultureInfo.InvariantCulture));
				return value;
			}
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			return value;
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		// As Mono printed numbers: floats with 7 significant digits, doubles with 15, no "-0", invariant culture.
		private static string ToText(object value)
		{
			switch (value)
			{
				case float f: return (f == 0f ? 0f : f).ToString("G7", CultureInfo.InvariantCulture);
				case double d: return (d == 0d ? 0d : d).ToString("G15", CultureInfo.InvariantCulture);
				default: return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		private static bool IsNumber(object value)
		{
			return value is Enum || value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is float || value is double || value is decimal;
		}

		private static bool IsReal(object value)
		{
			return value is float || value is double;
		}
	}
}
