// Stand-in for the Unity engine's Sprite: a blank image.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
