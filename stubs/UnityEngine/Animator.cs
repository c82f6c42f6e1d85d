// Stand-in for the Unity engine's Animator: it keeps the state it was told to play; nothing moves.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string playingState { get; private set; }

        public void Play(string stateName) => playingState = stateName;
    }
}
