// Stand-in for the ProCamera2D plug-in's shake: there is no camera here, so it counts the shakes asked for.
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake
    {
        public static ProCamera2DShake Instance { get; } = new ProCamera2DShake();

        public int shakeCount { get; private set; }

        public void Shake(int presetIndex) => shakeCount++;
    }
}
