using UnityEngine;

/// <summary>
/// Enemy that chases the player by re-aiming every frame. It has no gun and hurts only by contact.
/// </summary>
public class Enemy5Script : BaseEnemyScript {
    // 기본 체력 30 고정
    private const int BASE_ARMOR = 30;

    private float initSpeed;
    private float currentSpeed;

    private int level;  // 레벨
    private GameObject player;

    public override void Awake () {
        base.Awake();

        // "Player" 태그 게임 오브젝트 검색
        player = GameObject.FindGameObjectWithTag("Player");

        // 라운드 미션일 경우 라운드 점수에 따라 레벨 책정
        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }
        // Level 1 gives 30 armor, level 3 gives 60.
        armor = BASE_ARMOR * ((0.5f * level) + 0.5f);

        // 기본 속도 50 ~ 150
        initSpeed = 50f + Random.Range(0f, 100f);
        currentSpeed = initSpeed;

        // 아래 방향으로 초기 회전
        this.transform.rotation = Quaternion.Euler(0f, 0f, 180);
    }

    void Update() {
        // 일시정지일 경우 무시
        if (GameManagerScript.instance.isPause) {
            return;
        }

        // FOCUS 버튼 클릭에 따른 적 슬로우 처리
        if (GameManagerScript.instance.isFocusButtonClicked) {
            currentSpeed = initSpeed * getFocusSlowRate();
        } else {
            currentSpeed = initSpeed;
        }

        // 플레이어 방향으로 회전
        if (player != null) {
            Transform playerTransform = player.transform;
            float degree = Util.degreeBetweenPosition(this.transform.position, playerTransform.position);
            // Aiming every frame makes the enemy turn instantly toward the player, with no
            // turn-rate limit.
            this.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
        }
        
        Vector3 forward = new Vector3(0, 1, 0);  // 전방 벡터
        forward.Normalize();

        // 전방 벡터(방향) * 현재 속도(거리) * Time.deltaTime (프레임 당 시간차) 을 물체에 적용
        this.transform.Translate(forward * currentSpeed * Time.deltaTime);
    }

    void OnTriggerStay2D(Collider2D other) {
        // 플레이어 혹은 Cooperation 기체와 부딪힐 경우
        if (other.gameObject.tag == "Player") {
            PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
            // 부딪힐 경우 Player에게 5의 데미지
            playerScript.damageProcess(5f, true);
        }
        if (other.gameObject.tag == "Cooperation") {
            CooperationScript cooperationScript = other.gameObject.GetComponent<CooperationScript>();
            cooperationScript.damageProcess(5f, true);
        }
        if (other.gameObject.tag == "Shield") {
            Shot4Script shot4Script = other.gameObject.GetComponent<Shot4Script>();
            shot4Script.damageProcess(5f);
        }
    }
}
