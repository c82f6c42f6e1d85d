using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerScene : MonoBehaviour
{
    public static ManagerScene instance;

    /// <summary>
    /// Raised once per scene load, after the scene's objects have had Start.
    /// </summary>
    public static event Action OnLoaded;

    [HideInInspector]
    public int currentSceneIndex;

    private bool hasLoaded;

    private void Awake()
    {
        instance = this;
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        currentSceneIndex = scene.buildIndex;
        hasLoaded = true;
    }

    private void Update()
    {
        // sceneLoaded comes before Start; by the first Update every Start of the scene has run.
        if (hasLoaded)
        {
            hasLoaded = false;
            OnLoaded?.Invoke();
        }
    }
}
