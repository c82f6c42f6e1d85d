using UnityEngine;

public class ManagerUserInterface : MonoBehaviour
{
    public static ManagerUserInterface instance;

    public GameObject uiGameplay;
    public GameObject uiUnlocks;

    private void Awake()
    {
        instance = this;
    }
}
