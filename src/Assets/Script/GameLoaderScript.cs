using UnityEngine;

// 게임 초기 로딩
public class GameLoaderScript : MonoBehaviour {
    public GameManagerScript gameManagerScript;
    private GameUIScript gameUIScript;

    private void Awake () {
        // 게임매니저 싱글톤이 없을 경우 생성
        if (GameManagerScript.instance == null) {
            // A manager is created only when none exists, so reloading the scene does not make a
            // second one.
            Instantiate(gameManagerScript);
        }

        // UI Controll
        gameUIScript = GameObject.Find("Canvas").GetComponent<GameUIScript>();
        gameUIScript.onCreate();
    }
}
