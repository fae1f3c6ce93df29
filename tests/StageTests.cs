/*
 * Plays GameScene through a cleared stage, a lost ship, steering and pausing, and checks the
 * dialog, texts, objects and scene that follow. Stage runs advance frame by frame through
 * RunUntil, with frame caps up to 20000. The clear tests share PlayStageOne.
 * ANetworkErrorOffersRetryWhichPostsAgain sets GAME_SERVER_URL to ClosedUrl before playing, so
 * posting the result fails. It then restores server.Url before Retry is clicked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A stage to its end, the ship's flight and death, the pause menu.
public class StageTests : GameTest
{
    /// <summary>
    /// Searches Host.Objects by name each time it is read, so it stays null until a dialog exists.
    /// </summary>
    private static GameObject Dialog => Host.Objects.FirstOrDefault(go => go.name == "Dialog");

    // Plays stage 1 with every weapon at 9 and armor that lasts, until the boss is out and then until the dialog opens.
    private static void PlayStageOne()
    {
        Scenes.booster = true;
        Scenes.Start("GameScene");
        Host.RunFrames(1);
        // Set after one frame, once the scene has created GameManagerScript.instance.
        GameManagerScript.instance.armor = 1000000;
        RunUntil(() => GameManagerScript.instance.isBossSpawn, 5000);
        // One more frame after isBossSpawn turns true lets BossText show the boss.
        Host.RunFrames(1);
        Assert.StartsWith("Boss : ", TextOf("BossText"));
        RunUntil(() => Dialog != null, 5000);
    }

    [Fact]
    public void ClearingTheStageShowsTheServersRewardsThenReturnsToBase()
    {
        PlayStageOne();

        // Both enemy and boss counts must be zero when the clear dialog shows.
        Assert.Equal("Stage 1 clear !\n\nStage clear : 1000 Cash\nStage unlock : ItemBox x 1", TextOf("MessageText"));
        Assert.Equal(0, Count("Enemy") + Count("Boss"));
        Assert.True(Host.Click("CloseButton"));
        Host.RunFrames(1);
        Assert.Equal("MissionScene", Host.SceneName);
    }

    [Fact]
    public void ANetworkErrorOffersRetryWhichPostsAgain()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ClosedUrl());

        PlayStageOne();
        Assert.Equal("Network Error", TextOf("MessageText"));
        Assert.Equal("Retry", TextOf("CloseButtonText"));

        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        Assert.True(Host.Click("CloseButton"));
        Host.RunFrames(1);
        Assert.StartsWith("Stage 1 clear !", TextOf("MessageText"));
        Assert.Equal("Return To Base", TextOf("CloseButtonText"));
    }

    [Fact]
    public void HitsShakeTheCameraAndAtNoArmorTheShipExplodesIntoGameOver()
    {
        // Stage 10 without the booster and with the armor left as it is, so hits land and the ship
        // can die.
        Scenes.stage = 10;
        Scenes.Start("GameScene");
        Host.RunFrames(1);
        RunUntil(() => GameManagerScript.instance.armor < GameManagerScript.instance.armorFull, 3000);
        Host.RunFrames(1);
        // The frame after the first hit must leave the camera away from (0, 0, -10).
        Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(0, 0, -10)) > 0);

        RunUntil(() => Dialog != null, 20000);
        Assert.Equal("Game Over", TextOf("MessageText"));
        Assert.Equal("Armor : 0", TextOf("ArmorText"));
        Assert.Equal(0, Count("Player"));
        Assert.True(Host.Click("CloseButton"));
        Host.RunFrames(1);
        Assert.Equal("MissionScene", Host.SceneName);
    }

    [Fact]
    public void TheJoystickAndTheKeysMoveTheShipButNotOffScreen()
    {
        Scenes.Start("GameScene");
        Transform ship = GameObject.Find("Player").transform;

        Host.Press("Joystick");
        // Dragging the joystick by (280, 200) for 30 frames must bring the ship to (200, -400),
        // compared to one decimal place.
        Host.Drag("Joystick", 280, 200);
        Host.RunFrames(30);
        Host.Release("Joystick");
        Assert.Equal(200, ship.position.x, 1);
        Assert.Equal(-400, ship.position.y, 1);

        // Holding left for 300 frames must stop the ship between x -360 and -350 instead of
        // leaving the screen.
        Host.SetAxis("Horizontal", -1);
        Host.RunFrames(300);
        Assert.InRange(ship.position.x, -360, -350);
    }

    [Fact]
    public void PauseStopsEverythingUntilResumeAndItsMissionButtonReturnsToBase()
    {
        Scenes.Start("GameScene");
        Host.RunFrames(120);
        Assert.True(Host.Click("PauseButton"));
        // Joins spawnNumber, armor and the name and position of every tagged object, so equal
        // snapshots mean nothing spawned, got hit or moved.
        string Snapshot() => GameManagerScript.instance.spawnNumber + " " + GameManagerScript.instance.armor + " " +
            string.Join(" ", Host.Objects.Where(go => go.tag != "Untagged").Select(go => go.name + " " + go.transform.position.x + " " + go.transform.position.y));
        string paused = Snapshot();
        // Draining the sounds queued so far makes the later empty check cover only the paused
        // frames.
        Host.TakeSounds();

        Host.RunFrames(300);
        Assert.Equal(paused, Snapshot());
        Assert.Empty(Host.TakeSounds());

        Assert.True(Host.Click("ResumeButton"));
        Host.RunFrames(60);
        // Sixty frames after Resume the snapshot must differ, proving the game runs again.
        Assert.NotEqual(paused, Snapshot());

        Assert.True(Host.Click("PauseButton"));
        Assert.True(Host.Click("MissionButton"));
        Host.RunFrames(1);
        Assert.Equal("MissionScene", Host.SceneName);
        // Leaving through the pause menu must put Time.timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
    }
}
