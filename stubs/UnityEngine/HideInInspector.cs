// Stand-in for the Unity engine: the HideInInspector attribute (keeps a public field out of the Inspector; nothing to do here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
