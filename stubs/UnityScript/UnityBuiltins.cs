// Stand-in for the UnityScript/Boo runtime: the global functions parseInt and parseFloat.
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		private static readonly Regex IntPrefix = new Regex(@"^\s*[+-]?\d+");
		private static readonly Regex FloatPrefix = new Regex(@"^\s*[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");

		// The leading integer of the text ("12abc" → 12, "1.5" → 1); 0 when there is none (or it overflows).
		public static int parseInt(string value)
		{
			Match m = value == null ? Match.Empty : IntPrefix.Match(value);
			int result;
			return m.Success && int.TryParse(m.Value.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result) ? result : 0;
		}

		public static int parseInt(int value)
		{
			return value;
		}

		// The leading number of the text, invariant culture ("1.5px" → 1.5); 0 when there is none.
		public static float parseFloat(string value)
		{
			Match m = value == null ? Match.Empty : FloatPrefix.Match(value);
			return m.Success ? float.Parse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture) : 0f;
		}

		public static float parseFloat(float value)
		{
			return value;
		}

		public static float parseFloat(int value)
		{
			return value;
		}
	}
}
