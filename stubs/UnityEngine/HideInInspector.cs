// Stand-in for the Unity engine's HideInInspector: hides a field in the editor, which is not here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
