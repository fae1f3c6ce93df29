using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that drifts down and fires three aimed shots 0.25 seconds apart every 120 frames.
/// </summary>
public class Enemy8Script : BaseEnemyScript {
    // 기본 체력 30 고정
    private const int BASE_ARMOR = 30;

    private float initSpeed;
    private float currentSpeed;

    private int frame;

    private int level;  // 레벨
    private GameObject player;
    public EnemyShot1Script enemyShot1Script;

    public override void Awake () {
        base.Awake();

        // "Player" 태그 객체 검색. 발사하는데 사용되므로 null 검사 필요.
        player = GameObject.FindGameObjectWithTag("Player");

        // 라운드 미션일 경우 라운드 점수에 따라 레벨 책정
        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }
        // Level 1 gives 30 armor, and each extra level adds 15.
        armor = BASE_ARMOR * ((0.5f * level) + 0.5f);

        // 초기 속도 50 ~ 150
        initSpeed = 50f + Random.Range(0f, 100f);

        // 현재 속도에 초기 속도 대입
        currentSpeed = initSpeed;

        // 밑으로 가야하니까 아래 접근 180도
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


        Vector3 forward = new Vector3(0, 1, 0);  // 전방 벡터
        forward.Normalize();

        // 전방 벡터(방향) * 현재 속도(거리) * Time.deltaTime (프레임 당 시간차) 을 물체에 적용
        this.transform.Translate(forward * currentSpeed * Time.deltaTime);

        // 코루틴으로 0.25초 간격 3발 발사
        StartCoroutine("shotProcess");

        this.frame++;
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

    // 2초마다 플레이어 방향으로 3발 연속 발사
    private IEnumerator shotProcess()
    {
        // 120 frames is about 2 seconds at 60 fps. Paused frames don't advance frame.
        int fireRate = 120;
        // 탄 속도마다 미사일 발사
        if (frame % fireRate == 0)
        {

            for (int i = 0; i < 3; i++)
            {
                // 플레이어 기체 좌표
                if (player != null)
                {
                    Transform playerTransform = player.transform;

                    // 미사일 생성
                    EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
                    // x, y 좌표 기준으로 각도 계산
                    float degree = Util.degreeBetweenPosition(transform.position, playerTransform.position);

                    // 미사일 각도 전환
                    enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
                    enemyShot1.initSpeed = 450;
                }

                // The wait happens even when the player is missing, so the burst keeps its timing.
                yield return new WaitForSeconds(0.25f);
            }
        }

    }
}
