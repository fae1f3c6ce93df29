using UnityEngine;

/// <summary>
/// Enemy that flies straight at a random point on the top edge and fires at the player every 60
/// frames.
/// </summary>
public class Enemy4Script : BaseEnemyScript {
    // 기본 체력 30 고정
    private const int BASE_ARMOR = 30;

    private float initSpeed;
    private float currentSpeed;

    private int frame;
    private int level;
    private GameObject player;
    public EnemyShot1Script enemyShot1Script;
    private Vector3 targetPosition;
    private Vector3 worldSize;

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
        // Level 1 gives 30 armor, and each extra level adds 15.
        armor = BASE_ARMOR * ((0.5f * level) + 0.5f);
        
        // 기본 속도 100 ~ 300
        initSpeed = 100f + Random.Range(0f, 200f);

        // 현재 속도에 초기 속도 대입
        currentSpeed = initSpeed;

        // 화면 크기(월드 좌표) 세팅
        worldSize = Camera.main.ScreenToWorldPoint(new Vector3 (Screen.width, Screen.height));

        // 스테이지 상단 기준 랜덤 위치 세팅
        targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);

        // x, y 좌표 기준으로 각도 계산
        float degree = Util.degreeBetweenPosition(this.transform.position, targetPosition);

        // Rotation 의 기준축의 방향에 360에서 뺀 각도로 z 축 회전시킨다. 스케일 변경이 아닌 회전 각도를 조정하는 개념.
        this.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
    }

    void Update() {
        // 일시정지일 경우 무시
        if (GameManagerScript.instance.isPause) {
            return ;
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

        // 탄 발사 처리
        shotProcess();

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

    // 플레이어 방향 탄 발사
    private void shotProcess() {
        // This interval is counted in frames, so the real rate follows the frame rate, and pause
        // halts the count.
        int bulletRate = 60; // 1초당 60[frame] / 60 = 1[발]

        // 탄 속도마다 미사일 발사
        if (this.frame % bulletRate == 0 && player != null) {
            Transform playerTransform = player.transform;

            // 미사일 생성
            EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
            // x, y 좌표 기준으로 각도 계산
            float degree = Util.degreeBetweenPosition(this.transform.position, playerTransform.position);
            // 미사일 각도 전환
            enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);

            enemyShot1.initSpeed = 300;
        }
    }
}
