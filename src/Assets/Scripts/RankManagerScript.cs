using UnityEngine;

public class RankManagerScript : MonoBehaviour {
    public static RankManagerScript instance;

    public User user;

    /// <summary>
    /// Extra copies destroy their object but still run the user fallback below. An idx of 0 counts
    /// as unset.
    /// </summary>
    private void Awake() {
        // 공용변수스크립트 생성되어 있지 않은 경우
        if (instance == null) {
            // 현재 개체를 공용변수로 설정
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }

        // 씬에서 지정하지 않은 경우 로그인한 플레이어
        if (this.user == null || this.user.idx == 0) {
            this.user = MissionManagerScript.instance.user;
        }
    }
}
