using UnityEngine;

/// <summary>
/// Enemy that weaves side to side on its way down and fires straight down every 60 frames.
/// </summary>
public class Enemy7Script : BaseEnemyScript {
    // 기본 체력 30 고정
    private const int BASE_ARMOR = 30;

    private float initSpeed;
    private float currentSpeed;

    private int frame;

    private int level;  // 레벨
    public EnemyShot1Script enemyShot1Script;

    public override void Awake () {
        base.Awake();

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


        // 프레임에 따라 좌우로 흔들리며 전진
        Vector3 forward = new Vector3(Mathf.Sin(Mathf.Deg2Rad * this.frame * 5), 1, 0);  // 전방 벡터
        // Normalizing keeps the speed along the path constant. Forward progress drops to about
        // 0.71 of it at the widest swing.
        forward.Normalize();  // 정규화

        // 전방 벡터(방향) * 현재 속도(거리) * Time.deltaTime (프레임 당 시간차) 을 물체에 적용
        this.transform.Translate(forward * currentSpeed * Time.deltaTime);

        // 1초에 한 발씩 아래로 발사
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


    private void shotProcess() {
        // This counts frames, so it is once per second only at 60 fps, and paused frames don't
        // count.
        int bulletRate = 60; // 1초당 60[frame] / 60 = 1[발]

        // 탄 속도마다 미사일 발사
        if (this.frame % bulletRate == 0) {

            // 미사일 생성
            EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
            // 미사일 각도 전환
            enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 180);
            
            enemyShot1.initSpeed = 300;
        }
    }
}
