using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene, built in code as the scene file would hold it: the managers and the two
/// panels, an arena floor, a player and an enemy facing each other with what they hold, and the
/// prefabs under an inactive holder. Load builds it under an inactive root and loads it as scene 1.
/// </summary>
public class GameplayScene
{
    public Character player;
    public Character enemy;

    // The player holds a gun in the front hand and a knife in the back hand; the enemy a bottle.
    public Item gun;
    public Item knife;
    public Item bottle;

    public GameObject soulPrefab;
    public Collider2D floor;

    private GameObject prefabs;

    public static GameplayScene Load()
    {
        GameplayScene scene = new GameplayScene();
        GameObject root = new GameObject("Gameplay");
        root.SetActive(false);
        scene.prefabs = AddChild(root, "Prefabs", Vector2.zero);
        scene.prefabs.SetActive(false);
        scene.Build(root);

        Engine.LoadScene(root, 1);

        // What the game's equipping does once the characters are in: each item learns its owner.
        scene.gun.SetOwnerAndSortingOrder(scene.player);
        scene.knife.SetOwnerAndSortingOrder(scene.player);
        scene.bottle.SetOwnerAndSortingOrder(scene.enemy);
        return scene;
    }

    private void Build(GameObject root)
    {
        AudioClip sound = new AudioClip { name = "Hit", length = .5f };

        GameObject managers = AddChild(root, "Managers", Vector2.zero);
        managers.AddComponent<AudioSource>();
        managers.AddComponent<AudioSource>();
        managers.AddComponent<AudioSource>();
        ManagerAudio audio = managers.AddComponent<ManagerAudio>();
        audio.soundsMixer = new AudioMixer();
        audio.musicMixer = new AudioMixer();
        BuildContent(managers.AddComponent<ManagerContent>());
        managers.AddComponent<ManagerAds>();
        managers.AddComponent<ManagerScene>();
        managers.AddComponent<ManagerGameplay>();

        ManagerUserInterface ui = managers.AddComponent<ManagerUserInterface>();
        ui.uiGameplay = AddChild(root, "UI Gameplay", Vector2.zero);
        ui.uiGameplay.AddComponent<UIGameplay>().souls = AddChild(ui.uiGameplay, "Souls", Vector2.zero).AddComponent<Text>();
        ui.uiUnlocks = AddChild(root, "UI Unlocks", Vector2.zero);
        UIUnlocks unlocks = ui.uiUnlocks.AddComponent<UIUnlocks>();
        unlocks.titleText = AddChild(ui.uiUnlocks, "Title", Vector2.zero).AddComponent<Text>();
        unlocks.nameText = AddChild(ui.uiUnlocks, "Name", Vector2.zero).AddComponent<Text>();
        ui.uiUnlocks.SetActive(false);

        GameObject floorObject = AddChild(root, "Floor", new Vector2(0f, -2f), "Arena");
        floor = floorObject.AddComponent<Collider2D>();
        ProjectileHitsSurfaceCollisionEffect effect = floorObject.AddComponent<ProjectileHitsSurfaceCollisionEffect>();
        Set(effect, "particlesPrefab", AddChild(prefabs, "Dust", Vector2.zero));
        Set(effect, "graphicsPrefab", AddSprite(prefabs, "Hole", Vector2.zero, 0));
        Set(effect, "graphicsColor", new Color(.2f, .15f, .1f));
        Set(effect, "penetrationSounds", new[] { sound });

        GameObject casing = AddBody(prefabs, "Casing", Vector2.zero, "Untagged");
        GameObject bullet = AddBody(prefabs, "Bullet", Vector2.zero, "Projectile");
        Set(bullet.AddComponent<Projectile>(), "ricochetSounds", new[] { sound });
        GameObject thrownKnife = AddBody(prefabs, "Thrown Knife", Vector2.zero, "Projectile");
        AddChild(thrownKnife, "Blade", new Vector2(.2f, 0f), "Damager").AddComponent<Collider2D>();
        Projectile knifeProjectile = thrownKnife.AddComponent<Projectile>();
        Set(knifeProjectile, "isStuckable", true);
        Set(knifeProjectile, "collisionSounds", new[] { sound });
        GameObject thrownBottle = AddBody(prefabs, "Thrown Bottle", Vector2.zero, "Projectile");
        thrownBottle.AddComponent<Disassembler>();
        AddSprite(thrownBottle, "Shard", Vector2.zero, 0);
        thrownBottle.AddComponent<Projectile>();
        soulPrefab = AddChild(prefabs, "Soul", Vector2.zero);
        soulPrefab.AddComponent<ParticleSystem>();
        soulPrefab.AddComponent<Soul>();

        player = BuildCharacter(root, "Player", true, -3f, 1f);
        enemy = BuildCharacter(root, "Enemy", false, 3f, -1f);
        player.opponent = enemy;
        enemy.opponent = player;

        gun = BuildItem(player.frontArm, "Pistol", bullet, sound);
        gun.containerPrefab = casing;
        gun.projectileVelocity = 30f;
        gun.spreadAngle = .5f;
        gun.GetComponent<SpriteRenderer>().color = new Color(1f, .5f, 0f);
        Set(gun, "containerVelocity", 4f);
        Set(gun, "containerAngularVelocity", 360f);
        knife = BuildItem(player.backArm, "Knife", thrownKnife, sound);
        knife.isThrowable = true;
        knife.projectileVelocity = 20f;
        bottle = BuildItem(enemy.frontArm, "Bottle", thrownBottle, sound);
        bottle.isThrowable = bottle.isOneThrowThrowable = true;
        bottle.projectileVelocity = 15f;
        bottle.gameObject.AddComponent<Disassembler>();
        AddSprite(bottle.gameObject, "Glass", Vector2.zero, 0);
    }

    private void BuildContent(ManagerContent content)
    {
        // Blank placeholders: the catalogue only hands these on.
        content.characterPrefab = AddChild(prefabs, "Character", Vector2.zero);
        content.skinsSprites = new ManagerContent.SpriteArray[3];
        for (int i = 0; i < 8; i++)
        {
            content.itemsPrefabs.Add(AddChild(prefabs, "Item " + i, Vector2.zero));
            content.itemsSprites.Add(new Sprite());
        }
        for (int i = 0; i < content.skinsSprites.Length; i++)
        {
            content.skinsSprites[i] = new ManagerContent.SpriteArray { skin = new Sprite[19] };
            for (int j = 0; j < 19; j++)
            {
                content.skinsSprites[i].skin[j] = new Sprite();
            }
        }
        content.destructiblesPrefabs.Add(AddChild(prefabs, "Fence Wood", Vector2.zero));
    }

    private Character BuildCharacter(GameObject root, string name, bool isPlayer, float x, float facing)
    {
        GameObject body = AddChild(root, name, new Vector2(x, 0f));
        Character character = body.AddComponent<Character>();
        character.isPlayer = isPlayer;
        character.hips = AddLimb(body, "Hips", Vector2.zero, 2).transform;
        character.hips.localScale = new Vector3(facing, 1f, 1f);
        AddLimb(body, "Chest", new Vector2(0f, 1f), 4);
        character.gem = AddChild(body, "Gem", new Vector2(0f, 3f)).transform;
        character.gem.gameObject.AddComponent<Animator>();

        character.backArm = AddChild(body, "Back Arm", Vector2.zero).AddComponent<Arm>();
        character.backUpperArm = AddLimb(character.backArm.gameObject, "Back Upper Arm", new Vector2(0f, 1.5f), 0).transform;
        AddSprite(character.backUpperArm.gameObject, "Back Forearm", new Vector2(.5f * facing, 0f), 1);
        AddSprite(character.backArm.gameObject, "Back Hand", new Vector2(facing, 1.5f), 1);
        character.backArm.ik = AddChild(character.backArm.gameObject, "Back IK", new Vector2(4f * facing, 2f)).transform;

        character.frontArm = AddChild(body, "Front Arm", Vector2.zero).AddComponent<Arm>();
        character.frontUpperArm = AddLimb(character.frontArm.gameObject, "Front Upper Arm", new Vector2(0f, 1.5f), 6).transform;
        character.frontHand = AddSprite(character.frontArm.gameObject, "Front Hand", new Vector2(facing, 1.5f), 8).transform;
        character.frontArm.ik = AddChild(character.frontArm.gameObject, "Front IK", new Vector2(4f * facing, 1.5f)).transform;
        return character;
    }

    /// <summary>
    /// A held item, placed off the hand as it would be in the editor; it snaps to the hand on load.
    /// </summary>
    private Item BuildItem(Arm arm, string name, GameObject projectilePrefab, AudioClip sound)
    {
        Transform hand = arm.transform.GetChild(1);
        GameObject itemObject = AddBody(hand.gameObject, name, new Vector2(.3f, .2f), "Item");
        itemObject.GetComponent<Rigidbody2D>().isKinematic = true;
        AddChild(itemObject, "Muzzle", new Vector2(.6f, .1f));
        AddChild(itemObject, "Ejector", new Vector2(.1f, .1f));
        AddChild(itemObject, "Grip", Vector2.zero);

        Item item = itemObject.AddComponent<Item>();
        item.projectilesPerShot = 1;
        item.projectilePrefab = projectilePrefab;
        item.allItemProjectilesColliders = new List<Collider2D>();
        Set(item, "actionSound", sound);
        arm.item = item;
        return item;
    }

    private static GameObject AddLimb(GameObject parent, string name, Vector2 position, int sortingOrder)
    {
        GameObject limb = AddBody(parent, name, position, "Limb");
        limb.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        limb.AddComponent<Limb>();
        AddSprite(limb, "Skin", Vector2.zero, sortingOrder + 1);
        return limb;
    }

    /// <summary>An object with a sprite, a dynamic body and a collider.</summary>
    private static GameObject AddBody(GameObject parent, string name, Vector2 position, string tag)
    {
        GameObject body = AddChild(parent, name, position, tag);
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        return body;
    }

    private static GameObject AddSprite(GameObject parent, string name, Vector2 position, int sortingOrder)
    {
        GameObject sprite = AddChild(parent, name, position);
        sprite.AddComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        return sprite;
    }

    private static GameObject AddChild(GameObject parent, string name, Vector2 position, string tag = "Untagged")
    {
        GameObject child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        child.transform.localPosition = position;
        return child;
    }

    /// <summary>Fills a serialized field, private ones too, as the scene file does.</summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
