/*
 * Checks the unlockable catalogue and its souls goal: which entries load as unlocked from saved
 * preferences, how the locked goal is chosen, restored, shown in the current language and unlocked
 * once enough souls are reached, and what random picks may return. Catalogue flattens the five
 * category lists into one list tagged with group names, and Reload reruns scene loading plus one
 * frame so load-time logic sees changed preferences and static fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ManagerContentTests : SceneTest
{
    /// <summary>
    /// Group labels in category order: index 0 tags items, then poses, skins, characters and
    /// arenas, matching the Concat order in Catalogue.
    /// </summary>
    private static readonly string[] EnglishGroups = { "Weapon", "Pose", "Clothes", "Enemy", "Arena" };

    /// <summary>Every entry of the five categories, with its category's group name.</summary>
    private static List<(int id, bool isUnlocked, int souls, string name, string localizedName, string group)> Catalogue(string[] groups)
    {
        ManagerContent content = ManagerContent.instance;
        return content.items.Select(e => (e.id, e.isUnlocked, e.souls, e.name, e.localizedName, groups[0]))
            .Concat(content.poses.Select(e => (e.id, e.isUnlocked, e.souls, e.name, e.localizedName, groups[1])))
            .Concat(content.skins.Select(e => (e.id, e.isUnlocked, e.souls, e.name, e.localizedName, groups[2])))
            .Concat(content.characters.Select(e => (e.id, e.isUnlocked, e.souls, e.name, e.localizedName, groups[3])))
            .Concat(content.arenas.Select(e => (e.id, e.isUnlocked, e.souls, e.name, e.localizedName, groups[4])))
            .ToList();
    }

    private static void Reload()
    {
        GameplayScene.Load();
        Engine.Step(Frame);
    }

    [Fact]
    public void TheCatalogueHasTheSavedUnlocksAndALockedEntryBecomesTheGoalInTheLanguage()
    {
        PlayerPrefs.SetInt("Unlocked Axe", 1);
        ManagerSettings.language = "Russian";
        Reload();

        var catalogue = Catalogue(new[] { "Оружие", "Поза", "Одежда", "Враг", "Арена" });
        // Twenty-four is the total across all five categories; goals are looked up in this list
        // with Single by id, which throws unless ids are unique across categories.
        Assert.Equal(24, catalogue.Count);
        Assert.True(catalogue.Single(e => e.name == "Axe").isUnlocked);
        Assert.False(catalogue.Single(e => e.name == "Kunaidur").isUnlocked);
        Assert.Equal("Топорик", catalogue.Single(e => e.name == "Axe").localizedName);
        Assert.Same(ManagerContent.instance.itemsSprites[1], ManagerContent.instance.items.Single(e => e.name == "Kunaidur").sprite);

        var goal = catalogue.Single(e => e.id == ManagerData.goalItemID);
        Assert.False(goal.isUnlocked);
        Assert.Equal(goal.souls, ManagerContent.goalSoulsRequired);
        Assert.Equal(goal.localizedName, ManagerContent.goalNameToShow);
        Assert.Equal(goal.group, ManagerContent.goalGroupToShow);
    }

    [Fact]
    public void ASavedGoalIsRestoredNotReplaced()
    {
        ManagerData.goalItemID = 2;

        for (int i = 0; i < 3; i++)
        {
            // Clearing the shown name each round proves every load rebuilds it from the saved id 2
            // rather than keeping the old value or drawing a new goal.
            ManagerContent.goalNameToShow = null;
            Reload();
            Assert.Equal(2, ManagerData.goalItemID);
            Assert.Equal("Kunaidur", ManagerContent.goalNameToShow);
            Assert.Equal("Weapon", ManagerContent.goalGroupToShow);
            Assert.Equal(10, ManagerContent.goalSoulsRequired);
        }
    }

    [Fact]
    public void ReachingTheGoalUnlocksItOutsideTheDemoAndPicksANewLockedGoal()
    {
        var goal = Catalogue(EnglishGroups).Single(e => e.id == ManagerData.goalItemID);
        ManagerData.souls = goal.souls;
        ManagerGameplay.instance.isReadyForNextArena = true;
        // With isDemo on, a frame with enough souls and the next-arena flag unlocks nothing;
        // clearing isDemo lets the next frame unlock and move on.
        ManagerGameplay.instance.isDemo = true;
        Engine.Step(Frame);
        Assert.False(PlayerPrefs.HasKey("Unlocked " + goal.name));

        ManagerGameplay.instance.isDemo = false;
        Engine.Step(Frame);

        Assert.Equal(1, PlayerPrefs.GetInt("Unlocked " + goal.name));
        GameObject unlocks = ManagerUserInterface.instance.uiUnlocks;
        Assert.True(unlocks.activeSelf);
        Assert.StartsWith("YOU'VE UNLOCKED NEW", unlocks.GetComponent<UIUnlocks>().titleText.text);
        Assert.Equal(goal.localizedName, unlocks.GetComponent<UIUnlocks>().nameText.text);
        // The goal's cost is spent: souls drop to 0 and the gameplay counter text follows.
        Assert.Equal(0, ManagerData.souls);
        Assert.Equal("0", ManagerUserInterface.instance.uiGameplay.GetComponent<UIGameplay>().souls.text);
        var next = Catalogue(EnglishGroups).Single(e => e.id == ManagerData.goalItemID);
        Assert.NotEqual(goal.id, next.id);
        Assert.False(next.isUnlocked);
    }

    [Fact]
    public void TheLastLockedEntryIsTheGoalAndOnceItUnlocksOnLoadingTheGoalEnds()
    {
        // Unlocking every locked entry but Mountains leaves it the only candidate, so the re-pick
        // from -1 must land on it: id 22, Arena, 20 souls.
        foreach (var entry in Catalogue(EnglishGroups).Where(e => !e.isUnlocked && e.name != "Mountains"))
        {
            PlayerPrefs.SetInt("Unlocked " + entry.name, 1);
        }
        ManagerData.goalItemID = -1;
        Reload();
        Assert.Equal(22, ManagerData.goalItemID);
        Assert.Equal("Mountains", ManagerContent.goalNameToShow);
        Assert.Equal("Arena", ManagerContent.goalGroupToShow);
        Assert.Equal(20, ManagerContent.goalSoulsRequired);

        // Souls reached during the arena before: the next scene load unlocks, with no frame check.
        ManagerData.souls = 20;
        Reload();

        Assert.Equal(1, PlayerPrefs.GetInt("Unlocked Mountains"));
        // -1 is the goal id once nothing is left locked.
        Assert.Equal(-1, ManagerData.goalItemID);
        Assert.True(UITutorial.hasUnlockedEverything);
    }

    [Fact]
    public void RandomPicksTakeAnyCharacterButOnlyUnlockedCharactersAndArenas()
    {
        ManagerContent content = ManagerContent.instance;
        for (int i = 0; i < 100; i++)
        {
            Assert.True(content.GetRandomUnlockedCharacter().isUnlocked);
            Assert.True(content.GetRandomUnlockedArena().isUnlocked);
        }
        // With fresh preferences some characters stay locked, so 100 unrestricted draws are
        // expected to include at least one locked character, unlike the restricted picks above.
        Assert.Contains(Enumerable.Range(0, 100).Select(i => content.GetRandomCharacter()), character => !character.isUnlocked);
    }
}
