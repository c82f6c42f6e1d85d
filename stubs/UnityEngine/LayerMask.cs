// Stand-in for the Unity engine's LayerMask: a layer name gets its number when first asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly List<string> layerNames = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            if (!layerNames.Contains(layerName))
            {
                layerNames.Add(layerName);
            }
            return layerNames.IndexOf(layerName);
        }
    }
}
