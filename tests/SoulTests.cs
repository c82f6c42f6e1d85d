/*
 * Spawns souls from each character and steps time to check their colour, target gem, flight and
 * one-time arrival effects on the souls counter, gem animation, next-arena flag and tutorial hint.
 */
using UnityEngine;
using Xunit;

public class SoulTests : SceneTest
{
    private Soul Spawn(Character from)
    {
        // Spawned at the source character, then aimed at the opponent's gem by SetTargetAndColor.
        Soul soul = Object.Instantiate(scene.soulPrefab, from.transform.position, Quaternion.identity).GetComponent<Soul>();
        soul.SetTargetAndColor(from);
        return soul;
    }

    [Fact]
    public void ASoulFliesToTheOpponentsGemAndArrivesOnce()
    {
        ManagerData.souls = 7;
        Soul soul = Spawn(scene.enemy);
        ParticleSystem particles = soul.GetComponent<ParticleSystem>();
        Assert.Equal(Color.cyan, particles.main.startColor);
        Assert.Same(scene.player.gem, soul.target);

        Vector3 start = soul.transform.position;
        Engine.Step(.5f);
        // After one 0.5 s step the soul's x is midway between its start and the gem, so with start
        // 0 and gem at 4 it would be at 2.
        Assert.Equal((start.x + scene.player.gem.position.x) / 2f, soul.transform.position.x, 3);
        Steps(20, .5f);

        UIGameplay ui = ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>();
        Assert.Equal("7", ui.souls.text);
        Assert.Equal("New State 0", scene.player.gem.GetComponent<Animator>().playingState);
        Assert.True(ManagerGameplay.instance.isReadyForNextArena);
        Assert.True(UITutorial.hasCollectedSoul);
        Assert.False(particles.emission.enabled);

        // Clearing the text and flags, then stepping on, shows that arrival effects fire only
        // once.
        ui.souls.text = "";
        ManagerGameplay.instance.isReadyForNextArena = UITutorial.hasCollectedSoul = false;
        Steps(2, .5f);
        Assert.Equal("", ui.souls.text);
        Assert.False(ManagerGameplay.instance.isReadyForNextArena);

        // The player's soul is green, bound for the enemy's gem, and raises no tutorial hint.
        Soul playerSoul = Spawn(scene.player);
        Assert.Equal(Color.green, playerSoul.GetComponent<ParticleSystem>().main.startColor);
        Assert.Same(scene.enemy.gem, playerSoul.target);
        Steps(20, .5f);
        Assert.True(ManagerGameplay.instance.isReadyForNextArena);
        Assert.False(UITutorial.hasCollectedSoul);
    }
}
