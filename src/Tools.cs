using UnityEngine;

public static class Tools
{
    /// <summary>
    /// The first transform below parent, depth first, whose name contains roughName; else null.
    /// </summary>
    public static Transform FindByRoughName(Transform parent, string roughName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.Contains(roughName))
            {
                return child;
            }

            Transform found = FindByRoughName(child, roughName);
            if (found)
            {
                return found;
            }
        }

        return null;
    }
}
