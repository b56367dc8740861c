// Stand-in for the UnityScript/Boo runtime: the `length` of strings and arrays, as compiled UnityScript calls it.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(string[] array)
		{
			return array.Length;
		}

		public static int get_length(string text)
		{
			return text.Length;
		}
	}
}
