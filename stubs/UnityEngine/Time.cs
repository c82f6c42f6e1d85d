// Stand-in for the Unity engine's Time; Engine.Step advances it.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }
}
