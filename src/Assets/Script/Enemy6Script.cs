using UnityEngine;

/// <summary>
/// Enemy that drifts down and answers each hit with three thorn shots in random directions.
/// </summary>
public class Enemy6Script : BaseEnemyScript {
    // 기본 체력 50 고정
    private const int BASE_ARMOR = 50;

    private float initSpeed;
    private float currentSpeed;

    private int frame;

    private int level;  // 레벨
    public EnemyShot1Script enemyShot1Script;
    private Vector3 targetPosition;

    /// <summary>
    /// This starts at 0, the same as frame. A hit before the first Update therefore fires no
    /// thorns.
    /// </summary>
    private int thornFrame;  // 마지막으로 가시 탄을 발사한 프레임

    public override void Awake () {
        base.Awake();

        // 라운드 미션일 경우 라운드 점수에 따라 레벨 책정
        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }
        // Level 1 gives 50 * 1.0 = 50, and level 2 gives 75.
        armor = BASE_ARMOR * ((0.5f * level) + 0.5f);

        // 기본 속도 50 ~ 150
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

    // 피격 시 임의 방향으로 가시 탄 3발 발사
    private void shotProcess() {
        // 이미 같은 프레임에 발사한 경우
        if (thornFrame == this.frame) {
            return;
        }

        // 3발
        for (int i = 0 ; i < 3 ; i++) {
            EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
            // With int arguments the upper bound is excluded, so the angle is a whole degree from
            // 0 to 359.
            enemyShot1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            enemyShot1.initSpeed = 150;
        }

        // 발사한 프레임 보관
        thornFrame = this.frame;
    }

    // 타격 데미지 처리
    public override void damageProcess (float damage, bool isSilence) {

        // 이미 죽은 경우
        if (armor <= 0) {
            // Destroy is deferred. This guard stops a later hit in the same frame from scoring and
            // exploding twice.
            return;
        }

        // 지옥모드일 경우 데미지 10배
        if (MissionManagerScript.instance.gameMode == 4) {
            damage *= 10;
        }

        // 타격 데미지 처리
        armor -= damage;

        // 피격 시 가시 탄 발사
        shotProcess();

        // 개체가 죽었을 경우
        if (armor <= 0) {

            // 폭발음
            SoundManagerScript.instance.playExplosion();
            
            // 폭발 이펙트 생성
            Instantiate(explosionFX, this.transform.position, Quaternion.identity);
            GameManagerScript.instance.rankScore++;  // 라운드 점수 + 1

            Destroy(gameObject);
        } else {
            if (isSilence == false) {  // 충돌에 의한 타격이 아닐 경우
                SoundManagerScript.instance.playHit();
                Instantiate(hitFX, transform.position, Quaternion.identity);
            }
        }
    }
}
