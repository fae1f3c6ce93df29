/*
 * Each frame, this reads upgrade levels from RankManagerScript.instance.user and spawns shot
 * prefabs at this object's position on frame-count schedules. Levels fall into three tiers: below
 * 3, 3 to 4, and 5 and above. One shared frame counter drives every fire-rate check by modulo, so
 * weapons with the same rate fire on the same frames. Shots 3 and 5 run as coroutines so their
 * bursts can be spread over 0.25-second waits. Awake hides three sub objects, and shot8Process
 * then shows one, two or three of them according to its level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankPlayerScript : MonoBehaviour
{
    public UpgradeShot1Script rankShot1Script = null;
    public UpgradeShot2Script rankShot2Script = null;
    public UpgradeShot3Script rankShot3Script = null;
    public UpgradeShot4Script rankShot4Script = null;
    public UpgradeShot5Script rankShot5Script = null;
    public UpgradeShot6Script rankShot6Script = null;
    public UpgradeShot7Script rankShot7Script = null;
    public UpgradeShot7SubScript rankShot7SubScript = null;
    public GameObject rankPlayerSubScript1 = null;
    public GameObject rankPlayerSubScript2 = null;
    public GameObject rankPlayerSubScript3 = null;
    /// <summary>
    /// Starts at 0, so on the first Update every rate check passes and each weapon with a level
    /// above 0 fires at once.
    /// </summary>
    private int frame = 0;

	void Awake()
    {
        // The three sub objects start hidden, and stay that way until shot8Process runs in the
        // first Update.
        this.hidePlayerSub();
    }

    // Update is called once per frame
    void Update()
    {
        this.shot1Process();
        this.shot2Process();
        // StartCoroutine runs the routine up to its first yield right away, so its frame check
        // sees the same frame value as the other shots. A new coroutine starts every frame, and
        // earlier ones that are still waiting carry on independently.
        this.StartCoroutine("shot3Process");
        this.shot4Process();
        this.StartCoroutine("shot5Process");
        this.shot6Process();
        this.shot7Process();
        this.shot8Process();

        // The increment comes after all the checks, so frame 0 is the first firing frame.
        this.frame++;
    }

    void shot1Process()
    {
        int level = RankManagerScript.instance.user.shot1Level;
        int fireRate = 10;
        // Example: level 4 gives a rate of 5, so shots spawn on frames 0, 5, 10 and so on. Level 0
        // still gets 10 here, but the level > 0 test below blocks the shot.
        if (level < 3)
        {
            fireRate = 10;// 6.0
        }
        else if (level < 5)
        {
            fireRate = 5;// 12.0
        }
        else
        {
            fireRate = 3;// 20.0
        }
        if (level > 0 && this.frame % fireRate == 0)
        {
            Instantiate(this.rankShot1Script, this.transform.position, Quaternion.identity);
        }
    }
    void shot2Process()
    {
        int level = RankManagerScript.instance.user.shot2Level;
        int fireRate = 10;
        if (level < 3)
        {
            fireRate = 10;// 6.0
        }
        else if (level < 5)
        {
            fireRate = 5;// 12.0
        }
        else
        {
            fireRate = 3;// 20.0
        }
        if (level > 0 && this.frame % fireRate == 0)
        {
            Instantiate(this.rankShot2Script, this.transform.position, Quaternion.identity);
        }
    }
    IEnumerator shot3Process()
    {
        int level = RankManagerScript.instance.user.shot3Level;
        // Fires every 60 frames, always in pairs: levels 1 to 2 give one pair, levels 3 to 4 give
        // two pairs, and 5 or more gives three pairs.
        int fireRate = 60;
        if (level > 0 && this.frame % fireRate == 0)
        {
            if (level < 3)
            {
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
            }
            else if (level < 5)
            {
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                // While this wait runs, Update keeps going. The next pair reads transform.position
                // after the wait, so it spawns wherever the object is by then.
                yield return new WaitForSeconds(0.25f);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.25f);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.25f);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot3Script, this.transform.position, Quaternion.identity);
            }
        }
    }
    void shot4Process()
    {
        int level = RankManagerScript.instance.user.shot4Level;
        // Fires every 120 frames, spawning 1, 2 or 3 copies at the same position and rotation
        // according to the tier.
        int fireRate = 120;
        if (level > 0 && this.frame % fireRate == 0)
        {
            if (level < 3)
            {
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
            }
            else if (level < 5)
            {
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.rankShot4Script, this.transform.position, Quaternion.identity);
            }
        }
    }
    IEnumerator shot5Process()
    {
        int level = RankManagerScript.instance.user.shot5Level;
        int fireRate = 120;
        // The cap holds the burst to at most five shots. At level 5, the shots land at 0, 0.25,
        // 0.5, 0.75 and 1.0 seconds after the firing frame.
        if (level > 5) level = 5;
        if (level > 0 && this.frame % fireRate == 0)
        {
            for (int i=0; i<level; i++)
            {
                Instantiate(this.rankShot5Script, this.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.25f);
            }
        }
    }
    void shot6Process()
    {
        int level = RankManagerScript.instance.user.shot6Level;
        // The interval shrinks from 180 to 90 to 54 frames as the tier rises.
        int fireRate = 180;
        if (level < 3)
        {
            fireRate = 180;
        }
        else if (level < 5)
        {
            fireRate = 90;
        }
        else
        {
            fireRate = 54;
        }
        if (level > 0 && this.frame % fireRate == 0)
        {
            Instantiate(this.rankShot6Script, this.transform.position, Quaternion.identity);
        }
    }
    void shot7Process()
    {
        int level = RankManagerScript.instance.user.shot7Level;
        int fireRate = 10;
        if (level < 3)
        {
            fireRate = 10;// 6.0
        }
        else if (level < 5)
        {
            fireRate = 5;// 12.0
        }
        else
        {
            fireRate = 3;// 20.0
        }
        if (level > 0 && this.frame % fireRate == 0)
        {
            Instantiate(this.rankShot7Script, this.transform.position, Quaternion.identity);
            // Each firing frame spawns both the main prefab and its sub prefab together.
            Instantiate(this.rankShot7SubScript, this.transform.position, Quaternion.identity);
        }
    }

    void hidePlayerSub()
    {
        this.rankPlayerSubScript1.SetActive(false);
        this.rankPlayerSubScript2.SetActive(false);
        this.rankPlayerSubScript3.SetActive(false);
    }
    void shot8Process()
    {
        int level = RankManagerScript.instance.user.shot8Level;
        // Active states are set again every frame, so a level change shows on the next Update. A
        // level of 0 or below hides all three sub objects.
        if (level > 0)
        {
            if (level < 3)
            {
                this.rankPlayerSubScript1.SetActive(true);
                this.rankPlayerSubScript2.SetActive(false);
                this.rankPlayerSubScript3.SetActive(false);
            }
            else if (level < 5)
            {
                this.rankPlayerSubScript1.SetActive(true);
                this.rankPlayerSubScript2.SetActive(true);
                this.rankPlayerSubScript3.SetActive(false);
            }
            else
            {
                this.rankPlayerSubScript1.SetActive(true);
                this.rankPlayerSubScript2.SetActive(true);
                this.rankPlayerSubScript3.SetActive(true);
            }
        }
        else
        {
            this.rankPlayerSubScript1.SetActive(false);
            this.rankPlayerSubScript2.SetActive(false);
            this.rankPlayerSubScript3.SetActive(false);
        }
    }
}
