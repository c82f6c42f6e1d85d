using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part for one shot: loads the gameplay scene, fires the player's gun, reports
/// the bullet hitting the enemy's chest, lets the casing land and settle, and prints what came out.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 60f;

    public static void Main()
    {
        PlayerPrefs.SetInt("Sounds", 1);
        GameplayScene scene = GameplayScene.Load();
        Engine.Step(FrameTime);
        Console.WriteLine($"Goal: {ManagerContent.goalNameToShow} ({ManagerContent.goalGroupToShow}), {ManagerContent.goalSoulsRequired} souls");

        scene.gun.Action();
        Projectile bullet = scene.gun.allItemProjectilesColliders[0].GetComponent<Projectile>();
        GameObject casing = GameObject.Find("Casing(Clone)");
        Console.WriteLine($"Shot: {scene.gun.allItemProjectilesColliders.Count} projectile at {bullet.transform.position}, velocity {bullet.rigidbody.velocity}; casing at {casing.transform.position}, velocity {casing.GetComponent<Rigidbody2D>().velocity}");

        Engine.Step(FrameTime);
        Limb chest = scene.enemy.transform.Find("Chest").GetComponent<Limb>();
        Engine.Contact(bullet.GetComponent<Collider2D>(), chest.GetComponent<Collider2D>());
        Engine.Step(FrameTime);
        Console.WriteLine($"Hit: chest health {chest.health}, pushed to {chest.GetComponent<Rigidbody2D>().velocity}; bullet {(bullet ? "still there" : "gone")}");

        // The casing lands: the floor stops it, as the physics step would.
        Rigidbody2D casingBody = casing.GetComponent<Rigidbody2D>();
        casingBody.velocity = Vector2.zero;
        casingBody.angularVelocity = 0f;
        int frames = 0;
        while (!casing.isStatic && frames < 1000)
        {
            Engine.Step(FrameTime);
            frames++;
        }
        SpriteRenderer casingSprite = casing.GetComponent<SpriteRenderer>();
        Console.WriteLine($"Casing after {frames * FrameTime:0.0} s: {casingBody.bodyType} body, collider {(casing.GetComponent<Collider2D>().enabled ? "on" : "off")}, colour {casingSprite.color}, layer {casingSprite.sortingLayerName}, static {casing.isStatic}");
    }
}
