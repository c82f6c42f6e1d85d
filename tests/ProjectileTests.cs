/*
 * Fires the gun, knife and bottle items and feeds their projectiles into contacts and frames to
 * check what a hit does: damage and knockback on limbs, sticking by speed and collider part,
 * breaking items, reflecting a knife, becoming garbage, leaving the screen and marking surfaces.
 * LastShot takes each item's newest projectile from the collider list the item keeps, and
 * destroyed projectiles are expected to drop out of it.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests : SceneTest
{
    [Fact]
    public void ABulletFacesItsFlightDamagesAndPushesALimbThenIsGone()
    {
        // One frame lets the bullet's rotation follow its velocity; transform.right is compared
        // with the normalized heading to three decimals.
        scene.gun.Action();
        Projectile bullet = LastShot(scene.gun);
        Engine.Step(Frame);
        Vector2 heading = bullet.rigidbody.velocity.normalized;
        Assert.Equal(heading.x, bullet.transform.right.x, 3);
        Assert.Equal(heading.y, bullet.transform.right.y, 3);

        Limb chest = Chest(scene.enemy);
        Assert.True(Engine.Contact(bullet.GetComponent<Collider2D>(), chest.GetComponent<Collider2D>()));

        // The chest starts at 3 health, as the knife tests show, so one bullet takes 1.
        Assert.Equal(2f, chest.health);
        Vector2 push = chest.GetComponent<Rigidbody2D>().velocity;
        // Knockback sets the limb's velocity to the bullet's unit heading times
        // projectilesKnockback, so a heading of (1, 0) gives (projectilesKnockback, 0).
        Assert.Equal(heading.x * ManagerSettings.projectilesKnockback, push.x, 3);
        Assert.Equal(heading.y * ManagerSettings.projectilesKnockback, push.y, 3);
        Engine.Step(Frame);
        Assert.True(bullet == null);
        Assert.Empty(scene.gun.allItemProjectilesColliders);
    }

    [Fact]
    public void AThrownKnifeSticksOnlyWithItsBladeAtHalfItsLaunchSpeedAndPinsIntoTheArena()
    {
        scene.knife.Action();
        Projectile knife = LastShot(scene.knife);
        Collider2D blade = knife.transform.Find("Blade").GetComponent<Collider2D>();
        Limb chest = Chest(scene.enemy);

        // Forcing the speed brackets the sticking threshold: at 9 the blade neither damages nor
        // attaches, at 10 it does both.
        knife.rigidbody.velocity = new Vector2(9f, 0f);
        Engine.Step(Frame);
        Engine.Contact(blade, chest.GetComponent<Collider2D>());
        Assert.Equal(3f, chest.health);
        Assert.Null(knife.transform.parent);

        knife.rigidbody.velocity = new Vector2(10f, 0f);
        Engine.Step(Frame);
        Engine.Contact(blade, chest.GetComponent<Collider2D>());
        Assert.Equal(2f, chest.health);
        // A stuck knife becomes part of the limb: parented to it, made static, and both colliders
        // disabled so it hits nothing else.
        Assert.Same(chest.transform, knife.transform.parent);
        Assert.Equal(RigidbodyType2D.Static, knife.rigidbody.bodyType);
        Assert.False(blade.enabled);
        Assert.False(knife.GetComponent<Collider2D>().enabled);
        // The chest's skin draws above the chest, so the knife draws just above the skin.
        Assert.Equal(chest.transform.Find("Skin").GetComponent<SpriteRenderer>().sortingOrder + 1, knife.GetComponent<SpriteRenderer>().sortingOrder);

        // The held knife is set active again before the second throw.
        scene.knife.gameObject.SetActive(true);
        scene.knife.Action();
        Projectile second = LastShot(scene.knife);
        // A blade hitting the floor pins the knife there as garbage with a Janitor, with no limb
        // to parent to.
        Engine.Contact(second.transform.Find("Blade").GetComponent<Collider2D>(), scene.floor);
        Assert.Equal(RigidbodyType2D.Static, second.rigidbody.bodyType);
        Assert.False(second.GetComponent<Collider2D>().enabled);
        Assert.Equal(LayerMask.NameToLayer("Garbage"), second.gameObject.layer);
        Assert.NotNull(second.GetComponent<Janitor>());
    }

    [Fact]
    public void AThrownKnifeTouchingWithoutItsBladeOnlyBecomesGarbage()
    {
        scene.knife.Action();
        Projectile knife = LastShot(scene.knife);
        Engine.Step(Frame);
        Limb chest = Chest(scene.enemy);

        // Only the main collider touches here, so there is no damage or parenting; the knife just
        // becomes garbage, blade included.
        Engine.Contact(knife.GetComponent<Collider2D>(), chest.GetComponent<Collider2D>());
        Assert.Equal(3f, chest.health);
        Assert.Null(knife.transform.parent);
        Assert.Equal(LayerMask.NameToLayer("Garbage"), knife.transform.Find("Blade").gameObject.layer);
        Assert.Single(knife.GetComponents<Janitor>());

        // A later floor contact by a knife already turned to garbage neither pins it nor adds a
        // second Janitor.
        Engine.Contact(knife.GetComponent<Collider2D>(), scene.floor);
        Assert.Equal(RigidbodyType2D.Dynamic, knife.rigidbody.bodyType);
        Assert.True(knife.GetComponent<Collider2D>().enabled);
        Assert.Single(knife.GetComponents<Janitor>());
    }

    [Fact]
    public void AThrownBottleDamagesALimbAndBreaks()
    {
        scene.bottle.Action();
        Projectile bottle = LastShot(scene.bottle);
        GameObject shard = bottle.transform.Find("Shard").gameObject;
        Limb chest = Chest(scene.player);

        Engine.Contact(bottle.GetComponent<Collider2D>(), chest.GetComponent<Collider2D>());
        Engine.Step(Frame);

        Assert.Equal(2f, chest.health);
        Assert.True(bottle == null);
        // The shard is detached from the destroyed bottle and left behind as Janitor-managed
        // debris.
        Assert.Null(shard.transform.parent);
        Assert.NotNull(shard.GetComponent<Janitor>());
        Assert.Empty(scene.bottle.allItemProjectilesColliders);
    }

    [Fact]
    public void GunfireBreaksDestroyableThingsAndReflectsAThrownKnifeOnce()
    {
        GameObject glass = scene.bottle.transform.Find("Glass").gameObject;
        scene.gun.Action();
        Engine.Contact(LastShot(scene.gun).GetComponent<Collider2D>(), scene.bottle.GetComponent<Collider2D>());
        Engine.Step(Frame);
        Assert.Null(scene.enemy.frontArm.item);
        Assert.True(scene.bottle == null);
        Assert.NotNull(glass.GetComponent<Janitor>());

        scene.knife.Action();
        Projectile knife = LastShot(scene.knife);
        Collider2D knifeCollider = knife.GetComponent<Collider2D>();
        Vector2 velocity = knife.rigidbody.velocity;
        float spin = knife.rigidbody.angularVelocity;
        scene.gun.Action();
        Engine.Contact(LastShot(scene.gun).GetComponent<Collider2D>(), knifeCollider);
        // A reflected knife is mirrored in scale, x velocity and spin, and its collisions with the
        // thrower's limbs and the gun are no longer ignored, so it can hit them on the way back.
        Assert.Equal(-1f, knife.transform.localScale.x);
        Assert.Equal(-velocity.x, knife.rigidbody.velocity.x);
        Assert.Equal(-spin, knife.rigidbody.angularVelocity);
        Assert.All(scene.player.colliders, limb => Assert.False(Physics2D.GetIgnoreCollision(knifeCollider, limb)));
        Assert.False(Physics2D.GetIgnoreCollision(knifeCollider, scene.gun.GetComponent<Collider2D>()));

        // A second gunshot leaves the already reflected knife as it is, so it is reflected only
        // once.
        scene.gun.Action();
        Engine.Contact(LastShot(scene.gun).GetComponent<Collider2D>(), knifeCollider);
        Assert.Equal(-1f, knife.transform.localScale.x);
        Assert.Equal(-velocity.x, knife.rigidbody.velocity.x);
    }

    [Fact]
    public void ASlowedThrowMissesARestingShotIsGarbageAndAShotOffScreenIsGone()
    {
        scene.knife.Action();
        Projectile knife = LastShot(scene.knife);
        // A speed of 0.05 counts as a miss: the blade moves to the Missed Projectile layer and
        // collision detection drops to discrete.
        knife.rigidbody.velocity = new Vector2(.05f, 0f);
        Engine.Step(Frame);
        Assert.Equal(LayerMask.NameToLayer("Missed Projectile"), knife.transform.Find("Blade").gameObject.layer);
        Assert.Equal(CollisionDetectionMode2D.Discrete, knife.rigidbody.collisionDetectionMode);

        scene.gun.Action();
        Projectile resting = LastShot(scene.gun);
        resting.rigidbody.velocity = Vector2.zero;
        Engine.Step(Frame);
        Assert.NotNull(resting.GetComponent<Janitor>());
        // Outside scene 1 the Janitor keeps debris off screen; the projectile leaves it to it.
        ManagerScene.instance.currentSceneIndex = 2;
        // The resting shot survives becoming invisible, while the flying one is destroyed by the
        // next frame.
        resting.gameObject.SendMessage("OnBecameInvisible");

        scene.gun.Action();
        Projectile flying = LastShot(scene.gun);
        flying.gameObject.SendMessage("OnBecameInvisible");
        Engine.Step(Frame);
        Assert.True(flying == null);
        Assert.True(resting != null);
    }

    [Fact]
    public void AProjectileMarksTheSurfaceItHitsAndNothingElseDoes()
    {
        PlayerPrefs.SetInt("Sounds", 1);
        scene.gun.Action();
        Projectile bullet = LastShot(scene.gun);
        Engine.Step(Frame);
        // The firing sound already took the name Hit, so it is renamed so that the later lookup
        // finds only the impact sound.
        GameObject.Find("Hit").name = "Shot Sound";

        // A casing touching the floor is not a projectile hit, so no hole appears.
        Engine.Contact(GameObject.Find("Casing(Clone)").GetComponent<Collider2D>(), scene.floor);
        Assert.Null(GameObject.Find("Hole(Clone)"));

        Engine.Contact(bullet.GetComponent<Collider2D>(), scene.floor);
        Assert.NotNull(GameObject.Find("Hit"));
        Assert.Equal(bullet.transform.position, GameObject.Find("Dust(Clone)").transform.position);
        GameObject mark = GameObject.Find("Hole(Clone)");
        Assert.Equal(bullet.transform.position, mark.transform.position);
        Assert.Equal(new Color(.2f, .15f, .1f), mark.GetComponent<SpriteRenderer>().color);
        Assert.True(mark.isStatic);
    }
}
