// Stand-in for the Unity engine's Resources: no asset files, so a blank asset of the asked type
// stands under each name, the same one each time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue((typeof(T), path), out Object asset))
            {
                asset = (T)Activator.CreateInstance(typeof(T), true);
                asset.name = path;
                assets[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }
    }
}
