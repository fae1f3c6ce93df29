/*
 * Starts the game in modes 2, 3, 4, 5 and 9 through Play and checks what each mode changes: a
 * wingman, the enemy types spawned, damage scaling, spawn timing, and an endless scored run that
 * ends in a dialog and the rank scene. Each test works only through the frame host, the game
 * manager's values and the objects in the world.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The modes that MissionManagerScript.gameMode selects.
public class ModeTests : GameTest
{
    [Fact]
    public void Mode2BringsAWingmanThatFollowsFiresAndCanBeShotDown()
    {
        Play(mode: 2);
        Transform wingman = GameObject.FindGameObjectWithTag("Cooperation").transform;
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(30);
        Host.SetAxis("Horizontal", 0);
        Host.RunFrames(90);
        // After moving right and then standing still for 90 frames, the wingman must be within 101
        // units of the ship; a Shot1 more than 50 units to either side of the ship shows the
        // wingman is firing too.
        Assert.InRange(Vector3.Distance(wingman.position, Ship.transform.position), 0, 101);
        Assert.Contains(Host.Objects, go => go.name == "Shot1" && Math.Abs(go.transform.position.x - Ship.transform.position.x) > 50);

        // Up to ten enemy shots are dropped on the wingman, one per frame, stopping once it is
        // gone; the ship itself must survive.
        for (int i = 0; i < 10 && Count("Cooperation") > 0; i++)
        {
            Object.Instantiate(Game.enemy3Script.enemyShot1Script, wingman.position, Quaternion.identity);
            Host.RunFrames(1);
        }
        Assert.Equal(0, Count("Cooperation"));
        Assert.Equal(1, Count("Player"));
    }

    [Fact]
    public void Mode3SpawnsOnlyTheStagesOneEnemyType()
    {
        // Stage 6 in mode 3 must yield only Enemy2Script enemies, checked five times, 60 frames
        // apart.
        Play(6, 3);
        for (int i = 0; i < 5; i++)
        {
            Host.RunFrames(60);
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            Assert.NotEmpty(enemies);
            Assert.All(enemies, enemy => Assert.NotNull(enemy.GetComponent<Enemy2Script>()));
        }
    }

    [Fact]
    public void Mode4MakesEveryHitTenFold()
    {
        Play(mode: 4);
        // A hit of 5 costs the ship 50, and a hit of 1 costs a stage 1 enemy, which starts at 50
        // armor, 10.
        Ship.damageProcess(5, true);
        Assert.Equal(Game.armorFull - 50, Game.armor);
        Enemy1Script enemy = Object.Instantiate(Game.enemy1Script, new Vector3(250, 300, 0), Quaternion.identity);
        enemy.damageProcess(1, true);
        Assert.Equal(50 - 10, enemy.armor);
    }

    [Fact]
    public void Mode5SpawnsEveryHalfSecond()
    {
        Play(mode: 5);
        // Counting Play's frame, 120 frames must give 5 spawns.
        Host.RunFrames(119);
        Assert.Equal(5, Game.spawnNumber);
    }

    [Fact]
    public void Mode9RanksTheScoreOfAnEndlessFightAndReturnsToTheRankScene()
    {
        Play(mode: 9);
        Host.RunFrames(600);
        Assert.Equal("Score : " + Game.rankScore, TextOf("ScoreText"));
        Enemy1Script enemy = Object.Instantiate(Game.enemy1Script, new Vector3(250, 300, 0), Quaternion.identity);
        // Enemy armor scales with the score: at rankScore 3 it is 50 × (0.5 × 4 + 0.5) = 125.
        Assert.Equal(50 * (0.5f * (Game.rankScore + 1) + 0.5f), enemy.armor);

        // The test waits up to 20000 frames for the result dialog to appear, and no boss may have
        // spawned by then.
        RunUntil(() => Host.Objects.Any(go => go.name == "Dialog"), 20000);
        Assert.False(Game.isBossSpawn);
        // The best shown is the higher of 40 and this run's score, and the rank is one plus how
        // many of 120 and 75 exceed it, so a best of 80 ranks 2.
        int best = Math.Max(40, Game.rankScore);
        int rank = 1 + new[] { 120, 75 }.Count(other => other > best);
        Assert.Equal("Your Best Score : " + best + "\n\nCurrent Rank : " + rank, TextOf("MessageText"));
        Assert.True(Host.Click("CloseButton"));
        Host.RunFrames(1);
        Assert.Equal("RankScene", Host.SceneName);
    }
}
