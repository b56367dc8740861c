// Stand-in for the UnityScript/Boo runtime: the compiler-generated void() delegate type.
namespace CompilerGenerated
{
	public delegate void fu();
}
