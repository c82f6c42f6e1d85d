/*
 * Drives a dropped gun through the debris cleanup over simulated time: DropAndStop puts it at
 * rest, then fixed half-second steps show when a resting body turns static, fades and joins the
 * garbage layer, and which cases keep it dynamic or let it go off screen.
 */
using UnityEngine;
using Xunit;

public class JanitorTests : SceneTest
{
    private Rigidbody2D DropAndStop()
    {
        // Zeroing both velocities after the drop makes the next step already count as resting, so
        // the step counts below line up with the two-second lifetime.
        scene.player.DropItem(scene.gun);
        scene.gun.rigidbody.velocity = Vector2.zero;
        scene.gun.rigidbody.angularVelocity = 0f;
        return scene.gun.rigidbody;
    }

    [Fact]
    public void DebrisAtRestTurnsStaticThenFadesToGrey()
    {
        Rigidbody2D body = DropAndStop();
        SpriteRenderer sprite = scene.gun.GetComponent<SpriteRenderer>();

        // garbageLifetime is 2 s: four half-second frames are still counted, the fifth settles.
        Steps(4, .5f);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Engine.Step(.5f);
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
        Assert.False(scene.gun.GetComponent<Collider2D>().enabled);

        Engine.Step(.5f);
        Assert.Equal(.75f, sprite.color.r, 3);
        Assert.False(scene.gun.gameObject.isStatic);
        Engine.Step(.5f);
        Assert.Equal(Color.gray, sprite.color);
        Engine.Step(.5f);
        Assert.True(scene.gun.gameObject.isStatic);
        Assert.Equal("Garbage", sprite.sortingLayerName);
    }

    [Fact]
    public void MovingOrParentedDebrisIsNotSettledAndOffScreenOnlySceneOneDestroysIt()
    {
        Rigidbody2D body = DropAndStop();
        Steps(3, .5f);
        body.velocity = new Vector2(1f, 0f);
        // One moving half-second restarts the rest count: the four still steps after it total only
        // 2 s, which in the first test was not yet enough to settle.
        Engine.Step(.5f);
        body.velocity = Vector2.zero;
        Steps(4, .5f);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);

        scene.gun.transform.parent = scene.player.transform;
        Steps(10, .5f);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);

        // Scene index 2 keeps off-screen debris; with index 1 the same message destroys it,
        // checked after one frame.
        ManagerScene.instance.currentSceneIndex = 2;
        scene.gun.gameObject.SendMessage("OnBecameInvisible");
        Engine.Step(Frame);
        Assert.True(scene.gun != null);
        ManagerScene.instance.currentSceneIndex = 1;
        scene.gun.gameObject.SendMessage("OnBecameInvisible");
        Engine.Step(Frame);
        Assert.True(scene.gun == null);
    }
}
