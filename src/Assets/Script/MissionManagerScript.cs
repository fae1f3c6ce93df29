/*
 * Keeps one mission manager across scene loads: the first instance stores itself in instance,
 * survives loads and loads saved player data, while any later copy destroys itself.
 */
using UnityEngine;

// 미션 정보 (씬이 바뀌어도 유지)
public class MissionManagerScript : MonoBehaviour
{
    public static MissionManagerScript instance;

    public User user = new User();
    public int gameMode;
    public int selectedStage;
    public bool isBooster;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // 저장된 플레이어 정보
            Util.load();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
