/*
 * Drives the game through GameTest's Play and the frame host, then checks combat results by
 * counting named or tagged objects, reading enemy, boss and energy values, and listing the sounds
 * played. Most tests place prefabs directly with Spawn at fixed points, run a set number of
 * frames, and compare against numbers worked out from levels and frame counts. Button tests pair
 * Press with Release. TakeSounds is called first to empty the sound record, so only the sounds of
 * the step under test remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Weapons by level, Focus, Beam, Bomb, enemies and bosses.
public class CombatTests : GameTest
{
    /// <summary>
    /// Clones the prefab at (x, y, 0) with no rotation and returns the clone as the prefab's own
    /// type, so a test can read fields such as armor from it.
    /// </summary>
    private static T Spawn<T>(T prefab, float x, float y) where T : Object =>
        Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void TheShipFiresAtItsLevelsRateAndItsCrewFollowAndFire()
    {
        // Play has already run one frame, so with these 59 the counts below are taken after 60
        // frames.
        Play(user: new User { shot1Level = 3, shot8Level = 3 });
        Host.RunFrames(59);
        Assert.Equal(12, Named("Shot1"));
        Assert.Equal(2, Named("Crew"));
        Assert.Equal(12, Named("Shot8"));

        // Holding the axis right for 60 frames must carry every crew member past x = 100, which
        // shows they follow the ship instead of staying where they appeared.
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(60);
        Assert.All(Host.Objects.Where(go => go.name == "Crew"), crew => Assert.True(crew.transform.position.x > 100));
    }

    // A shot fired onto an enemy takes the level's damage off it; Sidewinder, Sparrow and Big Boy by their explosions.
    [Theory]
    [InlineData(1, 3, 20)]
    [InlineData(3, 2, 60)]
    [InlineData(5, 6, 40)]
    [InlineData(6, 1, 120)]
    [InlineData(7, 4, 30 + 30)]
    [InlineData(8, 6, 40)]
    public void EachWeaponHitsForItsLevelsDamage(int weapon, int level, float damage)
    {
        User user = new User();
        // The level field is found by name, so weapon 3 sets shot3Level; a weapon number with no
        // such field would make GetField return null and throw here.
        typeof(User).GetField("shot" + weapon + "Level").SetValue(user, level);
        Play(9, user: user);
        // Stage 9 gives this enemy 250 armor, and the final assert subtracts the damage from that.
        Enemy1Script target = Spawn(Game.enemy1Script, 250, 200);
        // Weapon 8 belongs to the crew, so its prefabs are read from the crew's PlayerSubScript;
        // every other weapon's prefabs come from the ship.
        object shooter = weapon == 8 ? GameObject.Find("Crew").GetComponent<PlayerSubScript>() : Ship;
        // Both a main and a sub prefab are tried. A name the shooter lacks gives null from
        // GetField and fails the pattern, so only prefabs that exist are spawned, right on the
        // target.
        foreach (string name in new[] { "shot" + weapon + "Script", "shot" + weapon + "SubScript" })
        {
            if (shooter.GetType().GetField(name)?.GetValue(shooter) is Object shot)
            {
                Spawn(shot, 250, 200);
            }
        }
        // Three frames let the shots hit and any explosions land before armor is read.
        Host.RunFrames(3);
        Assert.Equal(250 - damage, target.armor);
    }

    [Fact]
    public void ASparrowHomesOnTheFirstEnemyElseOnTheBoss()
    {
        Play(user: new User { shot5Level = 1 });
        // The enemies the scene has already placed are destroyed, and the next frame lets that
        // take effect, so the sparrows see only what is spawned here.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Object.Destroy(enemy);
        }
        Host.RunFrames(1);
        // With only the boss on the field, to the right, a sparrow fired from below centre must
        // bend right within 10 frames.
        Spawn(Game.boss6Script, 300, 300);
        Shot5Script toBoss = Spawn(Ship.shot5Script, 0, -200);
        Host.RunFrames(10);
        Assert.True(toBoss.transform.position.x > 20);

        // Once an enemy exists on the left, a new sparrow goes left to it even though the boss is
        // still on the right.
        Spawn(Game.enemy1Script, -300, 300);
        Shot5Script toEnemy = Spawn(Ship.shot5Script, 0, -200);
        Host.RunFrames(10);
        Assert.True(toEnemy.transform.position.x < -20);
    }

    [Fact]
    public void AShieldTakesEnemyShotsOnItselfUntilItsArmorIsSpent()
    {
        Play(user: new User { shot4Level = 1 });
        EnemyShot1Script enemyShot = Game.enemy3Script.enemyShot1Script;
        // The shield is counted before each shot, so it must survive the first hit and be gone
        // after the second; the ship's armor stays full because both shots met the shield.
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(1, Count("Shield"));
            EnemyShot1Script s = Spawn(enemyShot, 0, GameObject.FindGameObjectWithTag("Shield").transform.position.y + 100);
            // Half a turn about z sends the shot at the shield 100 units below, and RunUntil
            // allows it up to 60 frames to be gone.
            s.transform.rotation = Quaternion.Euler(0, 0, 180);
            s.initSpeed = 100;
            RunUntil(() => s == null, 60);
        }
        Assert.Equal(0, Count("Shield"));
        Assert.Equal(Game.armorFull, Game.armor);
    }

    [Fact]
    public void FocusSlowsEnemiesAndTheirShotsAndDrainsFifteenEnergyASecondUntilReleasedOrEmpty()
    {
        Play(user: new User { shot9Level = 2, shot10Level = 2 });
        Enemy1Script enemy = Spawn(Game.enemy1Script, 250, 300);
        EnemyShot1Script shot = Spawn(Game.enemy3Script.enemyShot1Script, -250, 300);
        shot.initSpeed = 300;
        // Step measures how far a component moves in y over one frame. Each call runs the whole
        // world for that frame, so the enemy and shot baselines come from two consecutive frames.
        float Step(Component c)
        {
            float y = c.transform.position.y;
            Host.RunFrames(1);
            return c.transform.position.y - y;
        }
        float enemyStep = Step(enemy), shotStep = Step(shot);

        Host.Press("FocusButton");
        // Focus must cut each step to 45 percent; precision 3 compares to three decimal places.
        Assert.Equal(enemyStep * 0.45f, Step(enemy), 3);
        Assert.Equal(shotStep * 0.45f, Step(shot), 3);
        // The two Step frames plus these 58 make 60 frames held, after which energy must read 110.
        Host.RunFrames(58);
        Assert.Equal(110, Game.energy, 1);
        Host.Release("FocusButton");
        // Sixty frames after release, energy is still 110, so it neither drains nor refills in
        // that time, and the enemy moves at full speed again.
        Host.RunFrames(60);
        Assert.Equal(110, Game.energy, 1);
        Assert.Equal(enemyStep, Step(enemy), 3);

        // With 1 energy, focus runs dry within 10 frames: energy stops at 0, not below, and the
        // button state is cleared without a Release.
        Game.energy = 1;
        Host.Press("FocusButton");
        Host.RunFrames(10);
        Assert.False(Game.isFocusButtonClicked);
        Assert.Equal(0, Game.energy);
    }

    [Fact]
    public void InBoosterModeFocusSlowsAtTheBoostedLevelNotTheSavedOne()
    {
        Scenes.booster = true;
        Play(user: new User());
        // An enemy, an enemy shot and a boss are measured the same way; their baseline steps come
        // from three consecutive frames.
        Component[] slowed = { Spawn(Game.enemy1Script, 250, 300), Spawn(Game.enemy3Script.enemyShot1Script, -250, 300), Spawn(Game.boss4Script, 0, 400) };
        float Step(Component c)
        {
            float y = c.transform.position.y;
            Host.RunFrames(1);
            return c.transform.position.y - y;
        }
        float[] steps = slowed.Select(Step).ToArray();

        Host.Press("FocusButton");
        for (int i = 0; i < slowed.Length; i++)
        {
            // In booster mode the slowed step is 10 percent, against the 45 percent that saved
            // levels of 2 give in the Focus test.
            Assert.Equal(steps[i] * 0.10f, Step(slowed[i]), 3);
        }
    }

    [Fact]
    public void TheBeamDamagesWhatIsOnItsLineAndDrainsThirtyEnergyASecond()
    {
        Play(20, user: new User { shot9Level = 2, shot10Level = 2 });
        // Only the enemy at x = 0, straight ahead of the ship, lies on the beam's line; the one at
        // x = 300 is the control and must keep all 525 armor.
        Enemy1Script onLine = Spawn(Game.enemy1Script, 0, -100);
        Enemy1Script aside = Spawn(Game.enemy1Script, 300, -100);
        LineRenderer beam = Ship.GetComponent<LineRenderer>();

        Host.Press("BeamButton");
        Host.RunFrames(30);
        Assert.True(beam.enabled);
        // After 30 frames held, the beam has hit between 10 and 30 times for 10 each, so the loss
        // is a multiple of 10 from 100 to 300.
        Assert.InRange(onLine.armor, 525 - 30 * 10, 525 - 10 * 10);
        Assert.Equal(0, (525 - onLine.armor) % 10);
        Assert.Equal(525, aside.armor);
        Assert.Equal(110, Game.energy, 1);

        Host.Release("BeamButton");
        // One frame after release, the line renderer is switched off.
        Host.RunFrames(1);
        Assert.False(beam.enabled);
    }

    [Fact]
    public void TheBombNeedsFiftyEnergyThenClearsEnemyShotsAndDamagesEnemiesAndTheBoss()
    {
        Play(9, user: new User { shot9Level = 2, shot10Level = 2 });
        Enemy1Script enemy = Spawn(Game.enemy1Script, 250, 300);
        Spawn(Game.enemy3Script.enemyShot1Script, -250, 300);
        Spawn(Game.boss6Script, 0, 400);
        // Emptying the sound record here lets the first Bomb call prove that no bomb sound played.
        Host.TakeSounds();
        void Bomb()
        {
            Host.Press("BombButton");
            Host.RunFrames(1);
            Host.Release("BombButton");
        }

        // At 49, one short of the 50 cost, the press does nothing: energy, enemy armor and sounds
        // stay as they were.
        Game.energy = 49;
        Bomb();
        Assert.Equal(49, Game.energy, 1);
        Assert.Equal(250, enemy.armor);
        Assert.DoesNotContain("bomb", Host.TakeSounds());

        // At 125 the bomb takes exactly 50, leaving 75. It clears every enemy shot and takes 20
        // off both the enemy and the boss, whose armor is read from Game.boss.
        Game.energy = 125;
        float boss = Game.boss;
        Bomb();
        Assert.Equal(75, Game.energy, 1);
        Assert.Equal(0, Count("EnemyShot"));
        Assert.Equal(250 - 20, enemy.armor);
        Assert.Equal(boss - 20, Game.boss);
    }

    [Fact]
    public void ABossTurnsToFeverBelowHalfThenExplodesTwentyFiveTimesBombsTheScreenAndIsGone()
    {
        Play(user: new User());
        Boss1Script boss = Spawn(Game.boss1Script, 0, 400);
        // A hit of one more than half the full armor leaves the boss below half if it started
        // full; ten frames later its sprite's green channel must no longer be 1.
        boss.damageProcess(Game.bossFull / 2 + 1, true);
        Host.RunFrames(10);
        Assert.NotEqual(1f, boss.spriteRenderer.color.g);

        Spawn(Game.enemy1Script, 250, 300);
        Spawn(Game.enemy3Script.enemyShot1Script, -250, 300);
        Host.TakeSounds();
        // The first call removes exactly what remains, and the extra hit of 1 lands on a boss
        // already at zero; the 25 asserted below shows the sequence still runs only once.
        boss.damageProcess(Game.boss, true);
        boss.damageProcess(1, true);
        // At 90 frames the sequence must be at explosion 10 or 11 of 25. The rest may take up to
        // 600 more frames, after which the screen bomb has removed the enemy and shot spawned
        // above and played its sound.
        Host.RunFrames(90);
        Assert.InRange(boss.multiExplosionNumber, 10, 11);
        RunUntil(() => Count("Boss") == 0, 600);
        Assert.Equal(0, Count("Enemy") + Count("EnemyShot"));
        Assert.Equal(25, boss.multiExplosionNumber);
        Assert.Contains("bomb", Host.TakeSounds());
    }

    // Hits that land after the killing one, before the enemy is gone at the frame's end, kill it no more.
    [Fact]
    public void AnEnemyHitAgainInTheFrameItDiesIsCountedAndBurstsOnce()
    {
        Play(user: new User());
        BaseEnemyScript[] enemies = { Spawn(Game.enemy1Script, -300, 300), Spawn(Game.enemy2Script, -100, 300), Spawn(Game.enemy6Script, 100, 300), Spawn(Game.enemy13Script, 300, 300) };
        // The baselines are taken after one frame, so any shots the enemies fire on arrival are
        // already counted in them.
        Host.RunFrames(1);
        int rankScore = Game.rankScore;
        int shots = Count("EnemyShot");
        Host.TakeSounds();
        foreach (BaseEnemyScript enemy in enemies)
        {
            // Each enemy takes exactly its remaining armor, then a further 1 in the same frame
            // before it is removed.
            enemy.damageProcess(enemy.armor, true);
            enemy.damageProcess(1, true);
        }
        Host.RunFrames(1);
        // Each enemy gives one rank point, one explosion and one burst of death shots: 12, 3 and
        // 12 extra enemy shots in all. A second death per enemy would raise these counts.
        Assert.Equal(rankScore + 4, Game.rankScore);
        Assert.Equal(4, Host.TakeSounds().Count(s => s == "explosion"));
        Assert.Equal(shots + 12 + 3 + 12, Count("EnemyShot"));
    }

    [Fact]
    public void EveryEnemyAndBossMovesShootsAndDiesWithoutAnError()
    {
        Scenes.booster = true;
        Scenes.Start("GameScene");
        Host.RunFrames(1);
        // A million armor keeps the ship alive for all 600 frames.
        Game.armor = 1000000;
        // Every public field of the game manager that holds an enemy or boss prefab is spawned. A
        // new prefab field is therefore covered without editing the test, and any exception a
        // script throws fails it in GameTest's Dispose.
        foreach (BaseEnemyScript enemy in typeof(GameManagerScript).GetFields().Select(f => f.GetValue(Game)).OfType<BaseEnemyScript>())
        {
            Spawn(enemy, 0, 600);
        }
        foreach (BaseBossScript boss in typeof(GameManagerScript).GetFields().Select(f => f.GetValue(Game)).OfType<BaseBossScript>())
        {
            Spawn(boss, 0, 500);
        }
        Host.RunFrames(600);
        // Each kill adds one rank point, as the previous test shows, so more than 23 means that
        // many were destroyed within the 600 frames.
        Assert.True(Game.rankScore > 23);
    }
}
