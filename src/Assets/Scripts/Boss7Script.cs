/*
 * Boss that keeps fading out, teleporting to a random spot and firing a 24-bullet ring, and that
 * answers each damaging hit with a burst of bullets in random directions. Its health is
 * GameManagerScript.instance.boss, set in Awake from the stage. Update runs the fade-teleport-fire
 * cycle off a frame counter and turns on fever below half health. damageProcess lowers that
 * health, fires the burst through shotProcess2nd and starts multiExplosion when health reaches
 * zero.
 */
using UnityEngine;

//보스 7 스크립트
//position:Rigidbody dynamic
public class Boss7Script : BaseBossScript
{
    private const int BASE_ARMOR = 1500;//기본 체력

    private int frame;
    private int level;

    //슈팅하기 위한 변수들
    //적 총알1 스크립트
    public EnemyShot1Script enemyShot1Script;

    private Vector3 worldSize;

    private bool isFever;//피버 타임

    private int thornFrame;

    //초기화
    public override void Awake()
    {
        base.Awake();

        level = MissionManagerScript.instance.selectedStage;//1,2,3셋중 하나
        // Health is 0.5*level + 0.5 times the base: 1500 at level 1, 2250 at level 2 and 3000 at
        // level 3.
        GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
        GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;

        transform.rotation = Quaternion.Euler(0, 0, 0);

        // World position of the screen's top-right corner; its x and y bound the random teleport
        // target.
        worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
    }

    //실행
    //Update is called once per frame
    void Update()
    {
        //일시정지 상태일경우
        if (GameManagerScript.instance.isPause == true)
        {
            return;
        }

        //랜덤으로 이동한 후 24발 발사
        if (multiExplosionNumber == 0)
        {
            shotProcess1st();
        }

        if (GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2)
        {
            // Fever starts below half health: g and b follow |sin(frame*5°)|, giving a red flash
            // every 36 frames. Alpha is kept so the fade is not undone. isFever is never reset.
            float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5));
            spriteRenderer.color = new Color(1.0f, colorParam, colorParam, spriteRenderer.color.a);
            isFever = true;
        }

        frame++;
    }

    //보스 충돌체
    private void OnTriggerStay2D(Collider2D other)
    {
        //충돌체가 플레이어 본체인 경우
        if (other.gameObject.tag == "Player")
        {
            // Contact deals a silent 5 damage to the player, a helper or a shield on each physics
            // step the overlap lasts.
            PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
            playerScript.damageProcess(5.0f, true);
        }

        //충돌체가 DB인 경우
        if (other.gameObject.tag == "Cooperation")
        {
            CooperationScript cooperationScript = other.gameObject.GetComponent<CooperationScript>();
            cooperationScript.damageProcess(5.0f, true);
        }

        //충돌체가 방패인 경우
        if (other.gameObject.tag == "Shield")
        {
            Shot4Script shotScript = other.gameObject.GetComponent<Shot4Script>();
            shotScript.damageProcess(5.0f);
        }
    }

    //1st 패턴 처리
    private void shotProcess1st()
    {
        // A cycle is 300 frames, or 195 in fever. The phase is frame % time, so entering fever
        // mid-cycle jumps to a different phase of the shorter cycle.
        int time = 0;
        if (isFever == true)
        {
            time = 195;
        }
        else
        {
            time = 300;
        }

        if (frame % time < 45)
        {
            // Phases 0-44: alpha = 1 - phase*0.025, which reaches 0 by phase 40. The collider
            // stays off while the boss is fading or hidden.
            float tp = (frame % time) * 0.025f;

            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1.0f - tp);
            boxCollider2D.enabled = false;
        }
        else if (frame % time == 45)
        {
            transform.position = new Vector3(Random.Range(-worldSize.x, worldSize.x), Random.Range(-worldSize.y, worldSize.y));
            boxCollider2D.enabled = false;
        }
        else if (frame % time < 90)
        {
            // Phases 46-89: alpha climbs from 0.125 at phase 46 to 1.0 at phase 81.
            float tp = ((frame % time) - 45) * 0.025f;

            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.1f + tp);
            boxCollider2D.enabled = false;
        }
        else if (frame % time == 90)
        {
            for (int i = 0; i < 24; i++)
            {
                EnemyShot1Script s = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);

                // multiple counts finished cycles, so each ring is turned 10° from the last.
                // Bullet i flies at 15*i degrees, so 24 bullets cover 360°. The collider is on
                // from this phase to the end of the cycle.
                int multiple = frame / time;
                s.transform.rotation = Quaternion.Euler(0, 0, 360 + 15 * i + multiple * 10);

                s.initSpeed = 150.0f;
            }
            boxCollider2D.enabled = true;
        }
        else
        {
            boxCollider2D.enabled = true;
        }
    }

    //2nd 패턴 처리
    private void shotProcess2nd()
    {
        // Several hits in the same frame release only one burst. Because thornFrame and frame both
        // start at 0, a hit on frame 0 releases none.
        if (thornFrame == frame)
        {
            return;
        }

        if (isFever == true)
        {
            for (int i = 0; i < 6; i++)
            {
                EnemyShot1Script s = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);

                s.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));

                s.initSpeed = 150.0f;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                EnemyShot1Script s = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);

                s.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));

                s.initSpeed = 150.0f;
            }
        }

        thornFrame = frame;
    }

    public override void damageProcess(float damage, bool isSilence)
    {
        //이미 파괴되었을때
        if (GameManagerScript.instance.boss <= 0.0f)
        {
            return;
        }

        //라이프 모드에서는 데미지가 크게 설정됨
        if (MissionManagerScript.instance.gameMode == 4)
        {
            damage *= 10.0f;
        }

        GameManagerScript.instance.boss -= damage;

        // The burst fires before the destruction check, so the killing hit releases one too.
        shotProcess2nd();

        //파괴시
        if (GameManagerScript.instance.boss <= 0.0f)
        {
            // Health is clamped at 0. The destroyed guard above then ignores further hits while
            // multiExplosion repeats every 0.1 s.
            GameManagerScript.instance.boss = 0.0f;
            InvokeRepeating("multiExplosion", 0.0f, 0.1f);
            boxCollider2D.enabled = false;
            spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 168 / 255.0f);
        }
        //파괴되지 않았을때
        else
        {
            //사일런스가 아닐때만 이펙트와 소리가 출력된다.
            if (!isSilence)
            {
                Vector3 hitPosition = new Vector3(transform.position.x + Random.Range(-100.0f, 100.0f), transform.position.y + Random.Range(-100.0f, 100.0f), 0.0f);

                //사운드 매니져에 위임
                SoundManagerScript.instance.playHit();

                Instantiate(hitFX, hitPosition, Quaternion.identity);
            }
        }
    }
}
