/*
 * Runs one play session as a scene-wide singleton. It drains energy while the focus or beam flag
 * is set, spawns enemy waves on a fixed timer, spawns one boss once the wave quota is used up, and
 * raises isStageClear when nothing tagged Enemy or Boss remains. Awake reads the mode and stage
 * from MissionManagerScript to pick the enemy pool, the wave quota and the boss type, then starts
 * the repeating spawn call. Other scripts read and write the public armor, energy, boss and flag
 * fields, and GameUIScript polls the end-of-session flags. Update also plays a timed camera shake
 * that shakeCamera starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Seconds between spawnEnemy calls, fixed once in Awake.
    /// </summary>
    private float SPAWN_TIME;

    /// <summary>
    /// Number of spawnEnemy calls that produce enemies before the boss is due; it is not set or
    /// used in mode 9.
    /// </summary>
    private int MAX_SPAWN_NUMBER;

    /// <summary>
    /// Boss prefab selector, 1 to 12 after Awake; it stays 0 in mode 9, where the boss branch is
    /// never reached.
    /// </summary>
    private int BOSS_TYPE;
    
    /// <summary>
    /// Shared entry point; other scripts, and this class's own Update, reach the session state
    /// through it.
    /// </summary>
    public static GameManagerScript instance;
    /// <summary>
    /// While set, Update drains energy at 15 per second and clears this flag when energy runs out.
    /// </summary>
    public bool isFocusButtonClicked;
    /// <summary>
    /// Drains 30 per second, but only while the focus flag is clear, because Update checks focus
    /// first.
    /// </summary>
    public bool isBeamButtonClicked;
    public bool isBombButtonClicked;
    public int beamFrame;

    /// <summary>
    /// Current values; GameUIScript shows each one as a fraction of its Full counterpart.
    /// </summary>
    public float armor;
    public float energy;

    public float armorFull;
    public float energyFull;

    /// <summary>
    /// Boss bar value and maximum, shown by the UI once isBossSpawn is set.
    /// </summary>
    public float boss;
    public float bossFull;

    /// <summary>
    /// Set by the boss branch of spawnEnemy, and one of the three conditions for stage clear.
    /// </summary>
    public bool isBossSpawn;
    /// <summary>
    /// Prefabs chosen by BOSS_TYPE in spawnEnemy; each spawn instantiates a new copy.
    /// </summary>
    public Boss1Script boss1Script;
    public Boss2Script boss2Script;
    public Boss3Script boss3Script;
    public Boss4Script boss4Script;
    public Boss5Script boss5Script;
    public Boss6Script boss6Script;
    public Boss7Script boss7Script;
    public Boss8Script boss8Script;
    public Boss9Script boss9Script;
    public Boss10Script boss10Script;
    public Boss11Script boss11Script;
    public Boss12Script boss12Script;

    /// <summary>
    /// Prefabs for enemy types 1 to 23; types 15 and 16 share one prefab, as do 19 and 20.
    /// </summary>
    public Enemy1Script enemy1Script;
    public Enemy2Script enemy2Script;
    public Enemy3Script enemy3Script;
    public Enemy4Script enemy4Script;
    public Enemy5Script enemy5Script;
    public Enemy6Script enemy6Script;
    public Enemy7Script enemy7Script;
    public Enemy8Script enemy8Script;
    public Enemy9Script enemy9Script;
    public Enemy10Script enemy10Script;
    public Enemy11Script enemy11Script;
    public Enemy12Script enemy12Script;
    public Enemy13Script enemy13Script;
    public Enemy14Script enemy14Script;
    public Enemy15_16Script enemy15_16Script;
    public Enemy17Script enemy17Script;
    public Enemy18Script enemy18Script;
    public Enemy19_20Script enemy19_20Script;
    public Enemy21Script enemy21Script;
    public Enemy22Script enemy22Script;
    public Enemy23Script enemy23Script;

    /// <summary>
    /// Counts spawnEnemy calls that took the wave branch, not individual enemies, so a five-enemy
    /// wave adds one.
    /// </summary>
    public int spawnNumber;
    /// <summary>
    /// Shown by GameUIScript in mode 9 and sent with a rank submit.
    /// </summary>
    public int rankScore;

    public bool isStageClear;
    public bool isGameOver;
    public bool isRankSubmit;

    /// <summary>
    /// Filled by generateStageList in Awake with 12 enemy pools; selectedStage refers to one of
    /// them.
    /// </summary>
    public List<Stage> stageList;
    private Stage selectedStage;

    public bool isPause;

    /// <summary>
    /// World-space point of the screen's top-right corner; spawn code uses its x as the horizontal
    /// bound on both sides and its y, or -y, as the spawn edge.
    /// </summary>
    private Vector3 worldSize;


    void Awake()
    {
        // Keeps the first instance; a later copy destroys its own GameObject.
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(gameObject);
        }

        worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        // Must run before the stage lookup below, which indexes stageList.
        generateStageList();

        if(MissionManagerScript.instance.gameMode != 9)
        {
            // Stages past 12 wrap around the pools: stage 14 gives (14 - 1) % 12 = 1, the second
            // pool.
            selectedStage = stageList[(MissionManagerScript.instance.selectedStage - 1) % stageList.Count];

            // Multiplication binds first, so stage 1 gives 60 + 3 - 1 = 62 spawn calls and stage
            // 10 gives 89.
            MAX_SPAWN_NUMBER = 60 + 3 * MissionManagerScript.instance.selectedStage - 1;

            // Boss type cycles 1 to 12: stage 12 gives 12, and stage 13 gives 1 again.
            BOSS_TYPE = (MissionManagerScript.instance.selectedStage - 1) % 12 +1;
        }

        // Mode 5 spawns twice as often as the other modes.
        if (MissionManagerScript.instance.gameMode == 5)
        {
            SPAWN_TIME = 0.5f;
        }
        else
        {
            SPAWN_TIME = 1f;
        }

        // The method is named by string, so renaming spawnEnemy would stop spawning without a
        // compile error; the first call comes with zero delay.
        InvokeRepeating("spawnEnemy", 0, SPAWN_TIME);

        // The shake offsets from the position captured here, and Update writes this base position
        // back every frame, which overrides any other movement of the camera.
        cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
        originalCameraPosition = cameraTransform.position;

    }

    /// <summary>
    /// Restarts the shake rather than extending it: a call during a shake resets the remaining time
    /// to 0.5 seconds.
    /// </summary>
    public void shakeCamera()
    {
        shakeDuration = 0.5f;
    }

    void Update()
    {
        // With both flags set only focus drains. Example: 6 energy under the beam lasts 0.2
        // seconds, then it is clamped to 0 and the beam flag is cleared.
        if (instance.isFocusButtonClicked)
        {
            energy -= 15f * Time.deltaTime;

            if (energy < 0f)
            {
                energy = 0;
                instance.isFocusButtonClicked = false;
            }
        }
        else if (instance.isBeamButtonClicked)
        {
            energy -= 30f * Time.deltaTime;

            if (energy < 0f)
            {
                energy = 0;
                instance.isBeamButtonClicked = false;
            }
        }

        // Stage clear needs the quota used, the boss spawned and then no object tagged Enemy or
        // Boss left; the tag scans run every frame once the first two hold, and mode 9 never
        // clears.
        if(MissionManagerScript.instance.gameMode != 9
            && spawnNumber >= MAX_SPAWN_NUMBER
            && isBossSpawn)
        {
            GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] bossList = GameObject.FindGameObjectsWithTag("Boss");

            if(enemyList.Length == 0 && bossList.Length == 0)
            {
                isStageClear = true;
            }
        }

        // While shaking, the camera jumps each frame to a random point within 10 units of its
        // base; the countdown uses scaled time, so a shake lasts 0.5 seconds at normal speed.
        if(shakeDuration > 0.0f)
        {         
            cameraTransform.position = originalCameraPosition + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Clamps any overshoot below zero and restores the base position on every frame
            // without a shake.
            shakeDuration = 0.0f;
            cameraTransform.position = originalCameraPosition;
        }
    }

    /// <summary>
    /// Called by InvokeRepeating. Until the quota is reached, or always in mode 9, it picks an
    /// enemy type, instantiates that type's wave at a screen edge and counts one spawn. After that
    /// it spawns the boss once, and later calls do nothing.
    /// </summary>
    private void spawnEnemy()
    {
        if(spawnNumber < MAX_SPAWN_NUMBER
            || MissionManagerScript.instance.gameMode == 9)
        {
            Vector3 pos = new Vector3();

            int enemyType = 0;

            if(MissionManagerScript.instance.gameMode == 9)
            {
                // Integer overload with an exclusive upper bound, so the result is a type from 1
                // to 23.
                enemyType = Random.Range(1, 24);
            }
            else if (MissionManagerScript.instance.gameMode == 3)
            {
                // Integer division gives one type per block of five stages: stages 1 to 5 spawn
                // type 1, and stage 12 gives 11 / 5 = 2, so type 3; past type 23 it wraps back to
                // 1.
                enemyType = ((MissionManagerScript.instance.selectedStage - 1) / 5) % 23 + 1;
            }
            else
            {
                // Picks uniformly among the pool's entries.
                enemyType = selectedStage.enemyList[Random.Range(0, selectedStage.enemyList.Length)];
            }

            // Types 4, 11, 18 and 22 start on the bottom edge (-worldSize.y), and all others start
            // on the top edge. A type with no case spawns nothing but still counts toward
            // spawnNumber.
            switch (enemyType)
            {
                case 1:

                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy1Script, pos, Quaternion.identity);

                    break;

                case 2:

                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy2Script, pos, Quaternion.identity);

                    break;

                case 3:

                    // Types 1 and 2 play no sound, and each other type plays one of the two air
                    // sounds.
                    SoundManagerScript.instance.playOldAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy3Script, pos, Quaternion.identity);

                    break;

                case 4:

                    SoundManagerScript.instance.playOldAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y, 0);
                    Instantiate(enemy4Script, pos, Quaternion.identity);

                    break;

                case 5:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy5Script, pos, Quaternion.identity);

                    break;

                case 6:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy6Script, pos, Quaternion.identity);

                    break;

                case 7:

                    SoundManagerScript.instance.playOldAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy7Script, pos, Quaternion.identity);

                    break;

                case 8:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy8Script, pos, Quaternion.identity);

                    break;

                case 9:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy9Script, pos, Quaternion.identity);

                    break;

                case 10:

                    SoundManagerScript.instance.playOldAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy10Script, pos, Quaternion.identity);

                    break;

                case 11:

                    SoundManagerScript.instance.playOldAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y, 0);
                    Instantiate(enemy11Script, pos, Quaternion.identity);

                    break;

                case 12:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy12Script, pos, Quaternion.identity);

                    break;

                case 13:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy13Script, pos, Quaternion.identity);

                    break;

                case 14:

                    SoundManagerScript.instance.playNewAir();
                    pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                    Instantiate(enemy14Script, pos, Quaternion.identity);

                    break;

                case 15:

                    SoundManagerScript.instance.playOldAir();
                    // Three enemies in one column, 100 units apart, stacked upward from the top
                    // edge.
                    float x1 = Random.Range(-worldSize.x, worldSize.x);

                    pos = new Vector3(x1, worldSize.y, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    pos = new Vector3(x1, worldSize.y + 100f, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    pos = new Vector3(x1, worldSize.y + 200f, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    break;

                case 16:

                    SoundManagerScript.instance.playOldAir();
                    // The x range is pulled in by 100 on each side, so the outer two at x2 - 100
                    // and x2 + 100 stay within ±worldSize.x.
                    float x2 = Random.Range(-worldSize.x + 100f, worldSize.x - 100f);

                    pos = new Vector3(x2, worldSize.y, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    pos = new Vector3(x2 - 100f, worldSize.y, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    pos = new Vector3(x2 + 100f, worldSize.y, 0);
                    Instantiate(enemy15_16Script, pos, Quaternion.identity);

                    break;

                case 17:

                    SoundManagerScript.instance.playOldAir();
                    // Three enemies at independent random x positions on the top edge.
                    for(int i = 0; i < 3; i++)
                    {
                        pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                        Instantiate(enemy17Script, pos, Quaternion.identity);
                    }

                    break;

                case 18:

                    SoundManagerScript.instance.playOldAir();
                    for (int i = 0; i < 3; i++)
                    {
                        pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y, 0);
                        Instantiate(enemy18Script, pos, Quaternion.identity);
                    }

                    break;

                case 19:

                    SoundManagerScript.instance.playOldAir();
                    // Five enemies in one column, 100 apart, from the top edge upward.
                    float x3 = Random.Range(-worldSize.x, worldSize.x);

                    pos = new Vector3(x3, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x3, worldSize.y + 100f, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x3, worldSize.y + 200f, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x3, worldSize.y + 300f, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x3, worldSize.y + 400f, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    break;

                case 20:

                    SoundManagerScript.instance.playOldAir();
                    // The 200 margin keeps the outer pair, at x4 - 200 and x4 + 200, inside the
                    // horizontal bounds.
                    float x4 = Random.Range(-worldSize.x + 200f, worldSize.x - 200f);

                    pos = new Vector3(x4, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x4 - 100f, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x4 + 100f, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x4 - 200f, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    pos = new Vector3(x4 + 200f, worldSize.y, 0);
                    Instantiate(enemy19_20Script, pos, Quaternion.identity);

                    break;

                case 21:

                    SoundManagerScript.instance.playOldAir();
                    for (int i = 0; i < 5; i++)
                    {
                        pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                        Instantiate(enemy21Script, pos, Quaternion.identity);
                    }

                    break;

                case 22:

                    SoundManagerScript.instance.playOldAir();
                    // Five enemies at independent x positions on the bottom edge.
                    for (int i = 0; i < 5; i++)
                    {
                        pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y, 0);
                        Instantiate(enemy22Script, pos, Quaternion.identity);
                    }

                    break;


                case 23:

                    SoundManagerScript.instance.playOldAir();
                    for (int i = 0; i < 3; i++)
                    {
                        pos = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
                        Instantiate(enemy23Script, pos, Quaternion.identity);
                    }

                    break;
            }

            // One increment per call, whatever the size of the wave.
            spawnNumber++;
        }
        else
        {
            // The boss spawns once at the top centre; the flag is set even if BOSS_TYPE matches no
            // case.
            if(!isBossSpawn)
            {
                Vector3 pos = new Vector3(0, worldSize.y, 0);

                switch (BOSS_TYPE)
                {
                    case 1:
                        Instantiate(boss1Script, pos, Quaternion.identity);
                        break;

                    case 2:
                        Instantiate(boss2Script, pos, Quaternion.identity);
                        break;

                    case 3:
                        Instantiate(boss3Script, pos, Quaternion.identity);
                        break;

                    case 4:
                        Instantiate(boss4Script, pos, Quaternion.identity);
                        break;

                    case 5:
                        Instantiate(boss5Script, pos, Quaternion.identity);
                        break;

                    case 6:
                        Instantiate(boss6Script, pos, Quaternion.identity);
                        break;

                    case 7:
                        Instantiate(boss7Script, pos, Quaternion.identity);
                        break;

                    case 8:
                        Instantiate(boss8Script, pos, Quaternion.identity);
                        break;

                    case 9:
                        Instantiate(boss9Script, pos, Quaternion.identity);
                        break;

                    case 10:
                        Instantiate(boss10Script, pos, Quaternion.identity);
                        break;

                    case 11:
                        Instantiate(boss11Script, pos, Quaternion.identity);
                        break;

                    case 12:
                        Instantiate(boss12Script, pos, Quaternion.identity);
                        break;
                }

                isBossSpawn = true;
            }
        }
    }

    /// <summary>
    /// Builds the 12 enemy pools in stage order, each holding five type numbers from 1 to 23; index
    /// 0 serves stage 1 and, by the wrap in Awake, stage 13.
    /// </summary>
    private void generateStageList()
    {
        stageList = new List<Stage>();

        int[] enemyList1 = { 19, 18, 3, 14, 6 };
        stageList.Add(new Stage(enemyList1));

        int[] enemyList2 = { 20, 17, 4, 5, 8 };
        stageList.Add(new Stage(enemyList2));

        int[] enemyList3 = { 21, 16, 7, 11, 9 };
        stageList.Add(new Stage(enemyList3));

        int[] enemyList4 = { 22, 15, 2, 3, 12 };
        stageList.Add(new Stage(enemyList4));

        int[] enemyList5 = { 19, 15, 1, 2, 6 };
        stageList.Add(new Stage(enemyList5));

        int[] enemyList6 = { 20, 16, 13, 23, 8 };
        stageList.Add(new Stage(enemyList6));

        int[] enemyList7 = { 21, 17, 4, 10, 9 };
        stageList.Add(new Stage(enemyList7));

        int[] enemyList8 = { 22, 18, 11, 5, 12 };
        stageList.Add(new Stage(enemyList8));

        int[] enemyList9 = { 19, 15, 14, 3, 6 };
        stageList.Add(new Stage(enemyList9));

        int[] enemyList10 = { 20, 18, 23, 7, 8 };
        stageList.Add(new Stage(enemyList10));

        int[] enemyList11 = { 21, 16, 1, 2, 9 };
        stageList.Add(new Stage(enemyList11));

        int[] enemyList12 = { 22, 17, 10, 13, 12 };
        stageList.Add(new Stage(enemyList12));
    }

    /// <summary>
    /// Time.timeScale 0 makes deltaTime 0, which halts the energy drain and the shake countdown,
    /// although Update itself keeps running.
    /// </summary>
    public void pauseGame()
    {
        instance.isPause = true;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Sets the scale back to 1, not to whatever value it had before the pause.
    /// </summary>
    public void resumeGame()
    {
        instance.isPause = false;
        Time.timeScale = 1;
    }


    /// <summary>
    /// Largest shake offset, in world units.
    /// </summary>
    private const float shakeAmount = 10f;
    /// <summary>
    /// Multiplier on the shake countdown; 1 counts down in plain scaled seconds.
    /// </summary>
    private const float decreaseFactor = 1f;
    /// <summary>
    /// Assigned in Awake from the MainCamera tag, which replaces any value set in the Inspector.
    /// </summary>
    public Transform cameraTransform;
    private float shakeDuration;
    private Vector3 originalCameraPosition;
}
