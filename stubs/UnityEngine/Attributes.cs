// Stand-in for the Unity engine: attributes the scripts put on their fields for the Inspector (no effect here).
using System;

namespace UnityEngine
{
    // Keeps a public field out of the Inspector.
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
