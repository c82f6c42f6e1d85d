using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's gameplay scene before each test, with no saved progress, and runs its first
/// frame.
/// </summary>
public abstract class SceneTest
{
    protected const float Frame = 1f / 60f;

    protected readonly GameplayScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        ManagerSettings.language = "English";
        ManagerSettings.isShakingEnabled = true;
        UITutorial.hasCollectedSoul = UITutorial.hasUnlockedSomething = UITutorial.hasUnlockedEverything = false;
        scene = GameplayScene.Load();
        Engine.Step(Frame);
    }

    protected static Limb Chest(Character character) => character.transform.Find("Chest").GetComponent<Limb>();

    /// <summary>The last projectile that the item fired.</summary>
    protected static Projectile LastShot(Item item) => item.allItemProjectilesColliders.Select(collider => collider.GetComponent<Projectile>()).Last(projectile => projectile != null);

    protected static void Steps(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(deltaTime);
        }
    }
}
