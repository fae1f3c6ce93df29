/*
 * Checks the rank scene's weapon preview, loading of the saved user from the data folder, and the
 * sound each game event plays, using object names and the sound record kept by the frame host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rank screen's preview, the saved user, the sounds.
public class RankSaveSoundTests : GameTest
{
    [Fact]
    public void TheRankScreenFiresTheWeaponsOfItsUserAtTheirRates()
    {
        Scenes.Start("RankScene");
        Host.RunFrames(60);
        // In 60 frames the preview user's first two weapons make 12 and 6 shots, and there is one
        // crew member, named Crew1.
        Assert.Equal(12, Named("UpgradeShot1"));
        Assert.Equal(6, Named("UpgradeShot2"));
        Assert.Equal(new[] { "Crew1" }, Host.Objects.Where(go => go.name.StartsWith("Crew")).Select(go => go.name));

        // Swapping in a user with only crew level 5 set stops the first weapon and, over 120
        // frames, brings three crew members.
        RankManagerScript.instance.user = new User { shot8Level = 5 };
        Host.RunFrames(120);
        Assert.Equal(0, Named("UpgradeShot1"));
        Assert.Equal(3, Named("Crew1") + Named("Crew2") + Named("Crew3"));
    }

    [Fact]
    public void TheMissionManagerLoadsTheSavedUserAndIgnoresABrokenOrMissingFile()
    {
        // A fresh temporary folder has no save file, so the mission scene starts with a default
        // user whose idx is 0.
        string folder = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Scenes.Start("MissionScene");
        Assert.Equal(0, MissionManagerScript.instance.user.idx);

        MissionManagerScript.instance.user = new User { idx = 4, displayName = "Veteran", shot3Level = 5 };
        // Util.save writes the current user, and after Host.Reset the restarted scene reads it
        // back from the folder.
        Util.save();
        Host.Reset();
        Scenes.Start("MissionScene");
        Assert.Equal("Veteran", MissionManagerScript.instance.user.displayName);
        Assert.Equal(5, MissionManagerScript.instance.user.shot3Level);

        // A save cut off in the middle of its object must be ignored, leaving the default user
        // instead of throwing.
        File.WriteAllText(Path.Combine(folder, "data.sav"), "{\"idx\":4,");
        Host.Reset();
        Scenes.Start("MissionScene");
        Assert.Equal(0, MissionManagerScript.instance.user.idx);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void EachEventPlaysItsClip()
    {
        Scenes.Start("GameScene");
        Host.RunFrames(59);
        var played = Host.TakeSounds();
        // After 59 frames there must be three shot sounds and exactly one of the two air sounds.
        Assert.Equal(3, played.Count(s => s == "shot"));
        Assert.Single(played, s => s == "oldAir" || s == "newAir");

        // Tap empties the sound record, presses for one frame and returns only what that tap
        // played.
        List<string> Tap(string button)
        {
            Host.TakeSounds();
            Host.Press(button);
            Host.RunFrames(1);
            Host.Release(button);
            return Host.TakeSounds();
        }
        Assert.Contains("focus", Tap("FocusButton"));
        Assert.Contains("beam", Tap("BeamButton"));
        Assert.Contains("bomb", Tap("BombButton"));
        BaseEnemyScript enemy = UnityEngine.Object.Instantiate(Game.enemy1Script, new Vector3(250, 300, 0), Quaternion.identity);
        // A hit of 1 plays only hit; a hit of 1000 kills the enemy and plays only explosion.
        enemy.damageProcess(1, false);
        Assert.Equal(new[] { "hit" }, Host.TakeSounds());
        enemy.damageProcess(1000, false);
        Assert.Equal(new[] { "explosion" }, Host.TakeSounds());
        // Leaving through the pause screen to the mission screen plays only the background music.
        Host.Click("PauseButton");
        Host.Click("MissionButton");
        Assert.Equal(new[] { "bgm" }, Host.TakeSounds());
    }
}
