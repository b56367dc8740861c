// Stand-in for the Unity engine: what a coroutine may yield. The player loop (Engine) resumes it.
namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    // Resumes at the next frame's coroutine step, after its FixedUpdate.
    public class WaitForFixedUpdate : YieldInstruction { }
}
