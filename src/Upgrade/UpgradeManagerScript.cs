using UnityEngine;

public class UpgradeManagerScript : MonoBehaviour {
    public static UpgradeManagerScript instance;

    public int selectedUpgrade;

    private void Awake() {
        // 공용변수스크립트 생성되어 있지 않은 경우
        if (instance == null) {
            // 현재 개체를 공용변수로 설정
            instance = this;
        } else if (instance != this) {
            // Duplicates from reloading the scene remove themselves.
            Destroy(this.gameObject);
        }

        // This also runs on a duplicate being destroyed, but only that copy's field changes.
        this.selectedUpgrade = 1;
    }
}
