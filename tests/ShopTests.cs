/*
 * Drives the shop scene through clicks and frames and checks its texts and buttons after opening
 * boxes and buying them. Each test calls Open first, and purchase tests switch
 * UnityPurchasing.SetPaying on before clicking a buy button. GAME_SERVER_URL is swapped for
 * ClosedUrl to make a server call fail, then restored.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The shop screen and purchases.
public class ShopTests : GameTest
{
    private static void Open()
    {
        Scenes.Start("ShopScene");
        // Two frames let the scene finish loading and fill its texts before anything is clicked.
        Host.RunFrames(2);
    }

    [Fact]
    public void OpeningABoxShowsTheServersMessageAndRefreshesTheStatus()
    {
        Open();
        Assert.True(Host.Click("OpenButton"));
        Host.RunFrames(2);

        string message = TextOf("MessageText");
        Assert.Matches("^You got [0-9]+000 Cash$", message);
        // Splitting on spaces puts the amount at index 2: "You got 3000 Cash" gives 3000, so the
        // status must show 50000 + 3000 = 53000.
        int cash = 50000 + int.Parse(message.Split(' ')[2]);
        Assert.Equal("ID : Captain Cash : " + cash + "\nBooster : 3 Medal : 2", TextOf("StatusText"));
        Assert.Equal("Current Item Box : 1", TextOf("ItemBoxText"));
        Assert.True(Host.Click("CloseButton"));

        // The second opening takes the box count from 1 to 0, which must disable OpenButton and
        // remove the RedDot object.
        Assert.True(Host.Click("OpenButton"));
        Host.RunFrames(2);
        Assert.Equal("Current Item Box : 0", TextOf("ItemBoxText"));
        Assert.False(GameObject.Find("OpenButton").GetComponent<Button>().interactable);
        Assert.Null(GameObject.Find("RedDot"));
    }

    [Fact]
    public void TheStoreDeclinesAPurchaseAndNothingIsGranted()
    {
        Open();
        // SetPaying is not called here, so the store declines.
        Assert.True(Host.Click("AButton"));
        Assert.True(Host.Click("CButton"));
        // Reloading the scene reads the box count afresh, so an unchanged 2 shows nothing was
        // granted.
        Host.LoadScene("ShopScene");
        Host.RunFrames(2);
        Assert.Equal("Current Item Box : 2", TextOf("ItemBoxText"));
    }

    [Fact]
    public void APaidPurchaseGrantsItsBoxesThroughTheServer()
    {
        Open();
        UnityPurchasing.SetPaying(true);
        Assert.True(Host.Click("BButton"));
        Host.RunFrames(2);
        // The count goes from the 2 boxes seen in the decline test to 7.
        Assert.Equal("Current Item Box : 7", TextOf("ItemBoxText"));
        Assert.Equal("7", TextOf("RedDotText"));
    }

    [Fact]
    public void APurchaseTheServerRefusesShowsItsMessage()
    {
        Open();
        UnityPurchasing.SetPaying(true);
        // Changed after Open so that the purchase is posted for user 99, which the server answers
        // with "Unknown user".
        MissionManagerScript.instance.user.idx = 99;
        Assert.True(Host.Click("BButton"));
        Host.RunFrames(2);
        Assert.Equal("Unknown user", TextOf("MessageText"));
    }

    [Fact]
    public void APurchaseTheServerMissedIsSentAgainOnClose()
    {
        Open();
        UnityPurchasing.SetPaying(true);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ClosedUrl());
        Assert.True(Host.Click("BButton"));
        Host.RunFrames(2);
        Assert.StartsWith("Network Error", TextOf("MessageText"));

        // The URL is restored before CloseButton, so only the resend on close can reach the server
        // and bring the count to 7.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        Assert.True(Host.Click("CloseButton"));
        Host.RunFrames(2);
        Assert.Equal("Current Item Box : 7", TextOf("ItemBoxText"));
    }
}
