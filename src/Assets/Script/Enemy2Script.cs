using UnityEngine;

/// <summary>
/// Enemy that drifts straight down the screen, pulses red, and fires a 12-way ring when it dies.
/// </summary>
public class Enemy2Script : BaseEnemyScript {
    // 기본 체력 15 고정
    private const int BASE_ARMOR = 15;

    private float initSpeed;
    private float currentSpeed;

    private int level;  // 레벨
    public EnemyShot1Script enemyShot1Script;
    private SpriteRenderer spriteRenderer;  // 스프라이트 렌더러의 컴포넌트

    private int frame;

    public override void Awake () {
        base.Awake();

        // 해당 오브젝트에 부착된 SpriteRenderer 컴포넌트 가져오기
        spriteRenderer = GetComponent<SpriteRenderer>();

        // 라운드 미션일 경우 라운드 점수에 따라 레벨 책정
        if (MissionManagerScript.instance.gameMode == 9) {
            // In round mode the level is rankScore + 1, so a round with score 0 spawns level 1,
            // and every kill makes later spawns tougher.
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }
        // Each level adds half the base armor. Level 1 gives 15 * 1.0 = 15, and level 3 gives 15 *
        // 2.0 = 30.
        armor = BASE_ARMOR * ((0.5f * level) + 0.5f);

        // 박치기 돌진 기본 속도 50 ~ 150
        initSpeed = 50f + Random.Range(0f, 100f);

        // 현재 속도에 초기 속도 대입
        currentSpeed = initSpeed;

        // 밑으로 진행하니 역방향 처리
        this.transform.rotation = Quaternion.Euler(0f, 0f, 180);
    }

    void Update() {
        // 일시정지일 경우 무시
        if (GameManagerScript.instance.isPause) {
            return;
        }

        // FOCUS 버튼 클릭에 따른 적 슬로우 처리
        if (GameManagerScript.instance.isFocusButtonClicked) {
            // This is rebuilt from initSpeed every frame, so releasing focus restores full speed
            // with no leftover slowdown.
            currentSpeed = initSpeed * getFocusSlowRate();
        } else {
            currentSpeed = initSpeed;
        }


        // Translate works in local space, so with the 180 degree rotation from Awake this local up
        // moves the enemy down the screen.
        Vector3 forward = new Vector3(0, 1, 0);  // 전방 벡터
        forward.Normalize();

        // 전방 벡터(방향) * 현재 속도(거리) * Time.deltaTime (프레임 당 시간차) 을 물체에 적용
        this.transform.Translate(forward * currentSpeed * Time.deltaTime);
        
        // 붉게 깜빡이는 연출
        float swingRed = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5));
        // |sin(frame * 5 deg)| repeats every 36 frames. Green and blue are 0 at frames 0, 36 and
        // 72 (pure red) and 1 at frame 18 (white).
        spriteRenderer.color = new Color(1, swingRed, swingRed, 1);

        // The counter only advances on unpaused frames, so the pulse freezes during a pause.
        this.frame++;
    }
    
    void OnTriggerStay2D(Collider2D other) {
        // 플레이어 혹은 Cooperation 기체와 부딪힐 경우
        if (other.gameObject.tag == "Player") {
            PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
            // OnTriggerStay2D fires on every physics step of overlap, so this 5 damage repeats for
            // as long as contact lasts.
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
    // 타격 데미지 처리
    public override void damageProcess (float damage, bool isSilence) {

        // 이미 죽은 경우
        if (armor <= 0) {
            // Destroy only takes effect at the end of the frame. Without this guard, a second hit
            // in the same frame would count the kill twice and fire a second ring.
            return;
        }

        // 지옥모드일 경우 데미지 10배
        if (MissionManagerScript.instance.gameMode == 4) {
            damage *= 10;
        }

        // 타격 데미지 처리
        armor -= damage;

        // 개체가 죽었을 경우
        if (armor <= 0) {
            // 폭발음
            SoundManagerScript.instance.playExplosion();
            // 폭발 이펙트 생성
            Instantiate(explosionFX, this.transform.position, Quaternion.identity);
            // In round mode this also raises the level, and so the armor, of enemies spawned after
            // this one.
            GameManagerScript.instance.rankScore++;  // 라운드 점수 + 1
            // 사망 시 12방향 탄 발사
            shotProcess();
            // The ring above spawns at this position. Destroy is deferred, so the ring is already
            // out when the object goes away.
            Destroy(gameObject);
        } else {
            // Collision damage passes true, so contact hits play no sound and spawn no hit effect.
            if (isSilence == false) {  // 충돌에 의한 타격이 아닐 경우
                SoundManagerScript.instance.playHit();
                Instantiate(hitFX, transform.position, Quaternion.identity);
            }
        }
    }

    // 12방향 탄 발사
    private void shotProcess() {
        // The angles run 360, 390 … 690, which is 0 to 330 degrees in 30 degree steps, a full
        // ring.
        for (int i = 0 ; i < 12 ; i ++) {
            // 미사일 생성
            EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
            // 미사일 각도 전환
            enemyShot1.transform.rotation = Quaternion.Euler(0f, 0f, 360 + (30 * i));
            
            // This is assigned after Instantiate, so the bullet's Awake has already run with the
            // prefab value.
            enemyShot1.initSpeed = 150;
        }
    }
}
