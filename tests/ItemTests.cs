/*
 * Drives the gun, knife and bottle from the base class's scene through Action, DropItem,
 * MakeInactive and SetOwnerAndSortingOrder, then reads what the stub engine holds: objects by
 * name, ProCamera2DShake's shake count, Physics2D ignore pairs and rigidbody velocities. The
 * player holds the gun in the front arm and the knife in the back arm, and the enemy holds the
 * bottle in its front arm. Counts that setup may already have moved are read first and compared as
 * differences.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest
{
    [Fact]
    public void FiringAHeldGunSoundsShakesEjectsACasingAndShootsAtTheTarget()
    {
        // The object named Hit checked below is this test's sign that a sound played with the
        // Sounds preference on.
        PlayerPrefs.SetInt("Sounds", 1);
        int shakes = ProCamera2DShake.Instance.shakeCount;
        // Facing left, the gun and all it sends out are mirrored.
        scene.player.hips.localScale = new Vector3(-1f, 1f, 1f);
        // Called after the flip so the gun takes the hips' new facing.
        scene.gun.SetOwnerAndSortingOrder(scene.player);

        scene.gun.Action();

        Assert.NotNull(GameObject.Find("Hit"));
        // One shake per shot with shaking on.
        Assert.Equal(shakes + 1, ProCamera2DShake.Instance.shakeCount);
        GameObject casing = GameObject.Find("Casing(Clone)");
        Assert.Single(casing.GetComponents<Janitor>());
        Assert.Equal(scene.gun.ejector.position, casing.transform.position);
        Assert.Equal(scene.gun.GetComponent<SpriteRenderer>().color, casing.GetComponent<SpriteRenderer>().color);
        Assert.Equal(-1f, casing.transform.localScale.x);
        // The random toss is checked only by its bounds.
        Vector2 toss = casing.GetComponent<Rigidbody2D>().velocity;
        Assert.InRange(toss.x, -4f, 4f);
        Assert.InRange(toss.y, 1f, 4f);

        Projectile bullet = LastShot(scene.gun);
        // One shot, one collider; with projectilesPerShot at 0 the next test expects none.
        Assert.Single(scene.gun.allItemProjectilesColliders);
        Assert.Equal(scene.gun.muzzle.position, bullet.transform.position);
        Assert.Equal(-1f, bullet.transform.localScale.x);
        // From the front upper arm at height 1.5 toward the IK target 4 ahead, raised by at most 0.5.
        Vector2 velocity = bullet.rigidbody.velocity;
        Assert.Equal(30f, velocity.magnitude, 3);
        // Slope at most 0.5 over 4, that is 0.125, either way.
        Assert.InRange(velocity.y / velocity.x, -.5f / 4f, .5f / 4f);
        // Though mirrored, the bullet moves toward positive x: it follows the target, not the
        // facing.
        Assert.True(velocity.x > 0f);

        Collider2D shot = bullet.GetComponent<Collider2D>();
        Assert.True(Physics2D.GetIgnoreCollision(shot, scene.gun.GetComponent<Collider2D>()));
        Assert.True(Physics2D.GetIgnoreCollision(shot, scene.knife.GetComponent<Collider2D>()));
        Assert.All(scene.player.colliders, limb => Assert.True(Physics2D.GetIgnoreCollision(shot, limb)));
        // Only the shooter's side is ignored.
        Assert.False(Physics2D.GetIgnoreCollision(shot, scene.enemy.colliders[0]));
    }

    [Fact]
    public void WithoutProjectilesTheCasingStillEjectsAndWithShakingOffNothingShakes()
    {
        // Static switch; the shake count must then stay put.
        ManagerSettings.isShakingEnabled = false;
        int shakes = ProCamera2DShake.Instance.shakeCount;
        scene.gun.projectilesPerShot = 0;

        scene.gun.Action();

        Assert.NotNull(GameObject.Find("Casing(Clone)"));
        Assert.Empty(scene.gun.allItemProjectilesColliders);
        Assert.Equal(shakes, ProCamera2DShake.Instance.shakeCount);
    }

    [Fact]
    public void ThrowingHidesTheItemSpinsTheThrowAgainstTheFacingAndAOneThrowItemLeavesTheHand()
    {
        int shakes = ProCamera2DShake.Instance.shakeCount;

        scene.knife.Action();

        Assert.Equal(shakes, ProCamera2DShake.Instance.shakeCount);
        // Throwing ejects no casing.
        Assert.Null(GameObject.Find("Casing(Clone)"));
        Projectile thrown = LastShot(scene.knife);
        // Facing right gives a negative spin; the left-facing enemy's bottle below spins positive.
        Assert.InRange(thrown.rigidbody.angularVelocity, -3500f, -750f);
        Assert.Equal(20f, thrown.rigidbody.velocity.magnitude, 3);
        // Hidden but still in the back arm, unlike the bottle below.
        Assert.False(scene.knife.gameObject.activeSelf);
        Assert.Same(scene.knife, scene.player.backArm.item);

        // Shown again, it ignores its owner's colliders again.
        Collider2D knifeCollider = scene.knife.GetComponent<Collider2D>();
        // Cleared by hand first, so finding the pair again proves SetActive(true) restored it.
        Physics2D.IgnoreCollision(knifeCollider, scene.player.colliders[0], false);
        scene.knife.gameObject.SetActive(true);
        Assert.True(Physics2D.GetIgnoreCollision(knifeCollider, scene.player.colliders[0]));

        // The enemy faces left, so its throw spins the other way.
        scene.bottle.Action();

        Assert.Null(scene.enemy.frontArm.item);
        Assert.Null(scene.bottle.transform.parent);
        Assert.False(scene.bottle.gameObject.activeSelf);
        Projectile thrownBottle = LastShot(scene.bottle);
        Assert.InRange(thrownBottle.rigidbody.angularVelocity, 750f, 3500f);
        // Speeds differ by item: 30 for the gun, 20 for the knife, 15 for the bottle.
        Assert.Equal(15f, thrownBottle.rigidbody.velocity.magnitude, 3);
        Assert.All(scene.enemy.colliders, limb => Assert.True(Physics2D.GetIgnoreCollision(thrownBottle.GetComponent<Collider2D>(), limb)));
    }

    [Fact]
    public void AnItemNobodyHoldsIsKickedBackWhenItFires()
    {
        scene.player.DropItem(scene.gun);
        // Read after the drop so only the change from firing is compared.
        Vector2 before = scene.gun.rigidbody.velocity;

        scene.gun.Action();

        Vector2 kick = scene.gun.rigidbody.velocity - before;
        // Unturned, right is (1, 0), so the kick is (-force, 0).
        Vector2 expected = (Vector2)(-scene.gun.transform.right) * ManagerSettings.noOwnerItemShootSelfKnockBackForce;
        Assert.Equal(expected.x, kick.x, 3);
        Assert.Equal(expected.y, kick.y, 3);
    }

    [Fact]
    public void EquippedItemsSnapToTheHandSortBesideTheArmsFaceTheHipsAndStayPinned()
    {
        Assert.Equal(new Vector3(0f, 0f), scene.gun.transform.localPosition);
        Assert.Equal(scene.player.frontHand.GetComponent<SpriteRenderer>().sortingOrder - 1, scene.gun.GetComponent<SpriteRenderer>().sortingOrder);
        // The back-hand knife sorts one above the back upper arm's second child.
        Assert.Equal(scene.player.backUpperArm.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder + 1, scene.knife.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("Default", scene.gun.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal("AI Limb", scene.bottle.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(1f, scene.gun.transform.localScale.x);
        // Scale x carries the facing: the enemy faces left.
        Assert.Equal(-1f, scene.bottle.transform.localScale.x);

        // Two-handed, even in the back hand, it sorts behind the front hand.
        scene.knife.isTwoHanded = true;
        scene.knife.SetOwnerAndSortingOrder(scene.player);
        Assert.Equal(scene.player.frontHand.GetComponent<SpriteRenderer>().sortingOrder - 1, scene.knife.GetComponent<SpriteRenderer>().sortingOrder);

        scene.gun.transform.localPosition = new Vector3(1f, 1f);
        scene.gun.transform.localRotation = Quaternion.AngleAxis(30f, Vector3.forward);
        Engine.Step(Frame);
        // Vectors and quaternions compare field by field, so one frame must reset the pose
        // exactly, not ease it.
        Assert.Equal(new Vector3(0f, 0f), scene.gun.transform.localPosition);
        Assert.Equal(Quaternion.identity, scene.gun.transform.localRotation);
    }

    [Fact]
    public void DroppingLetsGoOfTheItemAndTossesIt()
    {
        scene.player.DropItem(scene.gun);
        scene.gun.MakeInactive();

        Assert.Null(scene.player.frontArm.item);
        Assert.Null(scene.gun.transform.parent);
        // Stub layer numbers follow the first request, so this holds whoever asked first.
        Assert.Equal(LayerMask.NameToLayer("Inactive Item"), scene.gun.gameObject.layer);
        Assert.Single(scene.gun.GetComponents<Janitor>());
        Assert.Equal(RigidbodyType2D.Dynamic, scene.gun.rigidbody.bodyType);
        Vector2 toss = scene.gun.rigidbody.velocity;
        // Whole numbers with upper bounds 4 and 2499: an integer draw such as Random.Range(-5, 5),
        // maximum excluded, passes at every value.
        Assert.Equal(MathF.Round(toss.x), toss.x);
        Assert.InRange(toss.x, -5f, 4f);
        Assert.InRange(toss.y, 0f, 5f);
        Assert.Equal(MathF.Round(scene.gun.rigidbody.angularVelocity), scene.gun.rigidbody.angularVelocity);
        Assert.InRange(scene.gun.rigidbody.angularVelocity, -2500f, 2499f);
    }
}
