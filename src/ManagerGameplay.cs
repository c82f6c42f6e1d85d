using UnityEngine;

public class ManagerGameplay : MonoBehaviour
{
    public static ManagerGameplay instance;

    public bool isDemo;

    [HideInInspector]
    public bool isReadyForNextArena;

    private void Awake()
    {
        instance = this;
    }
}
