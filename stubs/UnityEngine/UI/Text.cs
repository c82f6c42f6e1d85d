// Stand-in for the Unity engine's UI Text: it keeps its string; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
