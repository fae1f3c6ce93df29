/*
 * Checks the upgrade screen: buying a weapon level through the confirm dialog, the cash and medal
 * conditions that disable confirming, the preview ship's shots and crew, and leaving without a
 * user. Open starts MissionScene, then sets the user's idx before loading UpgradeScene. The user
 * data for that idx then decide costs and levels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The upgrade screen.
public class UpgradeTests : GameTest
{
    private static bool DialogShown => Host.Objects.Any(go => go.name == "Dialog");
    /// <summary>
    /// Looks the button up on each read, so it needs the dialog to be open.
    /// </summary>
    private static bool ConfirmEnabled => GameObject.Find("ConfirmButton").GetComponent<Button>().interactable;

    // UpgradeScene for the server's user idx.
    private static void Open(int idx)
    {
        Scenes.Start("MissionScene");
        // Replaced between the two scenes so that UpgradeScene loads with this idx only.
        MissionManagerScript.instance.user = new User { idx = idx };
        Host.LoadScene("UpgradeScene");
        Host.RunFrames(2);
    }

    [Fact]
    public void ConfirmingBuysTheNextLevelAndRefreshesTheList()
    {
        Scenes.Start("UpgradeScene");
        Host.RunFrames(2);
        Assert.True(Host.Click("UpgradeListItem", 1));
        // Item 1 at this user's level offers level 4 for 8000 Cash.
        Assert.Equal("Upgrade Cannon Level : 4\n\nDamage : 30\nShot Per Frame : 5\nCost : 8000 Cash", TextOf("MessageText"));
        Assert.True(ConfirmEnabled);

        Assert.True(Host.Click("ConfirmButton"));
        Host.RunFrames(2);
        Assert.False(DialogShown);
        Assert.Equal("Cannon Level : 4", TextOf("Title"));
        Assert.Equal("Damage : 30\nShot Per Frame : 5", TextOf("Description"));
        // Cash falls from 50000 to 42000 after paying 8000, and the list is rebuilt with 10 items.
        Assert.Equal("ID : Captain Cash : 42000\nBooster : 3 Medal : 2", TextOf("StatusText"));
        Assert.Equal(10, Count("UpgradeListItem"));
    }

    [Fact]
    public void ConfirmNeedsTheCashAndAboveLevelFiveAMedalAndLevelNineOpensNoDialog()
    {
        // User 2 has less than the 2000 Cash needed, so confirm stays disabled.
        Open(2);
        Assert.True(Host.Click("UpgradeListItem", 1));
        Assert.EndsWith("Cost : 2000 Cash", TextOf("MessageText"));
        Assert.False(ConfirmEnabled);
        Assert.True(Host.Click("CancelButton"));
        Assert.False(DialogShown);

        // User 4 is past level five, so the cost adds a medal and confirm stays disabled.
        Open(4);
        Assert.True(Host.Click("UpgradeListItem", 1));
        Assert.EndsWith("Cost : 32000 Cash + Medal", TextOf("MessageText"));
        Assert.False(ConfirmEnabled);

        // User 3 is at level nine, so clicking opens no dialog.
        Open(3);
        Assert.True(Host.Click("UpgradeListItem", 1));
        Assert.False(DialogShown);
    }

    [Fact]
    public void ThePreviewShipFiresTheSelectedWeaponAndShowsTheCrewForItemEight()
    {
        Scenes.Start("UpgradeScene");
        Host.RunFrames(2);
        Host.Click("UpgradeListItem", 6);
        Host.Click("CancelButton");
        // After 181 frames the preview must be firing weapon 6, not weapon 1, and show no crew.
        Host.RunFrames(181);
        Assert.Contains(Host.Objects, go => go.name == "UpgradeShot6");
        Assert.DoesNotContain(Host.Objects, go => go.name == "UpgradeShot1" || go.name == "Crew1");

        Host.Click("UpgradeListItem", 8);
        Host.RunFrames(1);
        // Item 8 must show exactly one crew object, named Crew1.
        Assert.Equal(new[] { "Crew1" }, Host.Objects.Where(go => go.name.StartsWith("Crew")).Select(go => go.name));
    }

    [Fact]
    public void WithoutASignedInUserItLeavesForTheMissionScene()
    {
        // Idx 0 stands for no signed-in user, so the scene switches straight to MissionScene.
        Open(0);
        Assert.Equal("MissionScene", Host.SceneName);
    }
}
