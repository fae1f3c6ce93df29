/*
 * Previews the selected upgrade's weapon. Each Update reads
 * UpgradeManagerScript.instance.selectedUpgrade and spawns that shot's prefab at the player's
 * position. The fire interval or bullet count comes from that shot's level on the shared user. A
 * frame counter gates firing through frame % fireRate == 0. Shots 3 and 5 run as coroutines so a
 * volley can be spread over 0.25-second waits. Selection 8 instead turns on up to three child
 * GameObjects. Selections 1 to 7, 9 and 10 hide them, and 9 and 10 spawn nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradePlayerScript : MonoBehaviour {
    /// <summary>
    /// Prefab references that Instantiate clones, so each must be assigned in the inspector.
    /// </summary>
    public UpgradeShot1Script upgradeShot1Script;
    public UpgradeShot2Script upgradeShot2Script;
    public UpgradeShot3Script upgradeShot3Script;
    public UpgradeShot4Script upgradeShot4Script;
    public UpgradeShot5Script upgradeShot5Script;
    public UpgradeShot6Script upgradeShot6Script;
    public UpgradeShot7Script upgradeShot7Script;
    public UpgradeShot7SubScript upgradeShot7SubScript;
    /// <summary>
    /// Toggled by shot8Process and hidePlayerSub rather than spawned.
    /// </summary>
    public GameObject upgradePlayerSubScript1;
    public GameObject upgradePlayerSubScript2;
    public GameObject upgradePlayerSubScript3;

    /// <summary>
    /// Counts Update calls, not seconds, so real fire rates scale with the frame rate. It starts at
    /// 0, so the first Update fires every shot whose interval check passes.
    /// </summary>
    private int frame;

    private void Awake() {
        // Starts hidden so these objects appear only after selection 8.
        this.hidePlayerSub();
    }

    private void Update() {
        switch (UpgradeManagerScript.instance.selectedUpgrade) {
            case 1:
                this.hidePlayerSub();
                this.shot1Process();
                break;
            case 2:
                this.hidePlayerSub();
                this.shot2Process();
                break;
            case 3:
                this.hidePlayerSub();
                // Started by name on every frame that selection 3 is active. The body spawns only
                // when frame % 60 == 0, so most of these coroutines finish immediately.
                this.StartCoroutine("shot3Process");
                break;
            case 4:
                this.hidePlayerSub();
                this.shot4Process();
                break;
            case 5:
                this.hidePlayerSub();
                this.StartCoroutine("shot5Process");
                break;
            case 6:
                this.hidePlayerSub();
                this.shot6Process();
                break;
            case 7:
                this.hidePlayerSub();
                this.shot7Process();
                break;
            case 8:
                // hidePlayerSub is not called here, so the objects shot8Process enables stay
                // visible while 8 is selected.
                this.shot8Process();
                break;
            case 9:
                this.hidePlayerSub();
                break;
            case 10:
                this.hidePlayerSub();
                break;
        }

        // Incremented after dispatch, so the interval checks above see the value before this
        // frame's increment.
        this.frame++;
    }

    private void shot1Process() {
        int level = MissionManagerScript.instance.user.shot1Level;
        int fireRate = 10;

        // Levels 0 to 2 fire every 10 frames, 3 to 4 every 5, and 5 and above every 3. At 60
        // frames per second that is 6, 12 and 20 shots per second.
        if (level < 3) {
            fireRate = 10;
        } else if (level < 5) {
            fireRate = 5;
        } else {
            fireRate = 3;
        }

        if (this.frame % fireRate == 0) {
            Instantiate(this.upgradeShot1Script, this.transform.position, Quaternion.identity);
        }
    }

    private void shot2Process() {
        int level = MissionManagerScript.instance.user.shot2Level;
        int fireRate = 10;

        if (level < 3) {
            fireRate = 10;
        } else if (level < 5) {
            fireRate = 5;
        } else {
            fireRate = 3;
        }

        if (this.frame % fireRate == 0) {
            Instantiate(this.upgradeShot2Script, this.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Each pair matters because every UpgradeShot3Script takes the next side offset from a static
    /// counter. Level 4 spawns two pairs 0.25 s apart, and level 5 or more spawns three pairs.
    /// </summary>
    private IEnumerator shot3Process() {
        int level = MissionManagerScript.instance.user.shot3Level;
        int fireRate = 60; // 1 second = 60 frame

        if (this.frame % fireRate == 0) {
            if (level < 3) {
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
            } else if (level < 5) {
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
            } else {
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot3Script, this.transform.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Every 120 frames this spawns 1, 2 or 3 copies by level, and each copy picks its own path
    /// from UpgradeShot4Script.type.
    /// </summary>
    private void shot4Process() {
        int level = MissionManagerScript.instance.user.shot4Level;
        int fireRate = 120;

        if (this.frame % fireRate == 0) {
            if (level < 3) {
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
            } else if (level < 5) {
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
            } else {
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
                Instantiate(this.upgradeShot4Script, this.transform.position, Quaternion.identity);
            }
        }
    }

    private IEnumerator shot5Process() {
        int level = MissionManagerScript.instance.user.shot5Level;
        int fireRate = 120;

        // Level 0 becomes 1 and values above 5 become 5, so a volley holds 1 to 5 shells. For
        // example, level 3 gives three shells 0.25 s apart every 120 frames. A negative level
        // passes both clamps and is skipped by the level > 0 check.
        if (level == 0) {
            level = 1;
        }

        if (level > 5) {
            level = 5;
        }

        if (level > 0 && this.frame % fireRate == 0) {
            for (int i = 0; i < level; i++) {
                Instantiate(this.upgradeShot5Script, this.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.25f);
            }
        }
    }

    private void shot6Process() {
        int level = MissionManagerScript.instance.user.shot6Level;
        int fireRate = 180;

        // Intervals of 180, 90 and 54 frames are 3, 1.5 and 0.9 seconds at 60 frames per second.
        if (level < 3) {
            fireRate = 180;
        } else if (level < 5) {
            fireRate = 90;
        } else {
            fireRate = 54;
        }

        if (this.frame % fireRate == 0) {
            Instantiate(this.upgradeShot6Script, this.transform.position, Quaternion.identity);
        }
    }

    private void shot7Process() {
        int level = MissionManagerScript.instance.user.shot7Level;
        int fireRate = 10;

        if (level < 3) {
            fireRate = 10;
        } else if (level < 5) {
            fireRate = 5;
        } else {
            fireRate = 3;
        }

        // Fires one shot from each script. Their static angle counters step in opposite
        // directions, so the pair fans apart over time.
        if (this.frame % fireRate == 0) {
            Instantiate(this.upgradeShot7Script, this.transform.position, Quaternion.identity);
            Instantiate(this.upgradeShot7SubScript, this.transform.position, Quaternion.identity);
        }
    }

    private void hidePlayerSub() {
        this.upgradePlayerSubScript1.SetActive(false);
        this.upgradePlayerSubScript2.SetActive(false);
        this.upgradePlayerSubScript3.SetActive(false);
    }

    /// <summary>
    /// Levels below 3 show one child object, 3 to 4 show two, and 5 and above show all three.
    /// </summary>
    private void shot8Process() {
        int level = MissionManagerScript.instance.user.shot8Level;

        if (level < 3) {
            this.upgradePlayerSubScript1.SetActive(true);
            this.upgradePlayerSubScript2.SetActive(false);
            this.upgradePlayerSubScript3.SetActive(false);
        } else if (level < 5) {
            this.upgradePlayerSubScript1.SetActive(true);
            this.upgradePlayerSubScript2.SetActive(true);
            this.upgradePlayerSubScript3.SetActive(false);
        } else {
            this.upgradePlayerSubScript1.SetActive(true);
            this.upgradePlayerSubScript2.SetActive(true);
            this.upgradePlayerSubScript3.SetActive(true);
        }
    }
}
