/*
 * Starts each scene through Scenes.Start, runs a few frames, and checks the text and objects it
 * shows for the user it loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each scene starts as the example starts it.
public class SceneTests : GameTest
{
    [Fact]
    public void GameSceneShowsTheHudAndSpawnsEnemies()
    {
        Scenes.Start("GameScene");
        Host.RunFrames(600);

        Assert.StartsWith("Armor : ", TextOf("ArmorText"));
        Assert.StartsWith("Energy : ", TextOf("EnergyText"));
        Assert.True(Count("Enemy") > 0);
    }

    [Fact]
    public void UpgradeSceneListsTheSavedUsersTenWeapons()
    {
        Scenes.Start("UpgradeScene");
        Host.RunFrames(2);

        string[] titles = Host.Objects.Where(go => go.name == "Title").Select(go => go.GetComponent<Text>().text).ToArray();
        // The titles must list all ten weapons in this order, each with the loaded user's level.
        Assert.Equal(new[] { "Cannon Level : 3", "Machine Gun Level : 2", "Sidewinder Level : 1", "Tomahawk Level : 1", "Sparrow Level : 1",
            "Big Boy Level : 1", "Tornado Level : 1", "Crew Level : 1", "Endurance Level : 2", "Ability Level : 2" }, titles);
        Assert.Equal("ID : Captain Cash : 50000\nBooster : 3 Medal : 2", TextOf("StatusText"));
        Assert.Equal("2", TextOf("RedDotText"));
    }

    [Fact]
    public void ShopSceneShowsTheUsersItemBoxes()
    {
        Scenes.Start("ShopScene");
        Host.RunFrames(2);

        Assert.Equal("ID : Captain Cash : 50000\nBooster : 3 Medal : 2", TextOf("StatusText"));
        Assert.Equal("Current Item Box : 2", TextOf("ItemBoxText"));
        // With two item boxes shown, the open button must be interactable.
        Assert.True(GameObject.Find("OpenButton").GetComponent<Button>().interactable);
    }
}
