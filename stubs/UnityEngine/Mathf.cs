// Stand-in for the Unity engine's Mathf; no engine runs here.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        /// <summary>1 for zero and above, else -1.</summary>
        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Abs(float f) => MathF.Abs(f);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }
}
