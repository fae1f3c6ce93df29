/*
 * Spawns an UpgradeShot8Script clone at this object's position every 10th Update. Its own frame
 * counter starts at 0, so it fires on its first Update.
 */
using UnityEngine;

public class UpgradePlayerSubScript : MonoBehaviour {
    public UpgradeShot8Script upgradeShot8Script;

    private int frame;

    private void Update() {
        this.shotProcess();

        this.frame++;
    }

    private void shotProcess() {
        int fireRate = 10;

        // 100 ms = 0.1 second = 10 frame
        if (this.frame % fireRate == 0) {
            Instantiate(this.upgradeShot8Script, this.transform.position, Quaternion.identity);
        }
    }
}
