/*
 * Makes sure a shared UpgradeManagerScript exists by instantiating the prefab when none is
 * registered. It then calls onCreate on the UpgradeUIScript found on the object named Canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeLoaderScript : MonoBehaviour {
    public UpgradeManagerScript upgradeManagerScript;
    private UpgradeUIScript upgradeUIScript;

    private void Awake() {
        // 공용변수스크립트 생성되어 있지 않은 경우
        if (UpgradeManagerScript.instance == null) {
            // 생성
            Instantiate(this.upgradeManagerScript);
        }

        this.upgradeUIScript = GameObject.Find("Canvas").GetComponent<UpgradeUIScript>();
        this.upgradeUIScript.onCreate();
    }
}
