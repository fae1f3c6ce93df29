/*
 * Boss that bounces vertically between the top and bottom screen edges while three emitters fire
 * single bullets on the same frames. Their directions are 120° apart and turn 10° with each
 * volley. Update moves the boss, scaled by the focus slow rate, then fires while
 * multiExplosionNumber is 0. Below half of the shared boss health on GameManagerScript it flashes
 * red and enters fever, which halves the fire interval.
 */
using UnityEngine;

//보스 8 스크립트
//position:Rigidbody dynamic
public class Boss8Script : BaseBossScript
{
    private const int BASE_ARMOR = 1000;//기본 체력

    private float initSpeed;
    private float currentSpeed;

    private int frame;
    private int level;

    //슈팅하기 위한 변수들
    //적 총알1 스크립트
    public EnemyShot1Script enemyShot1Script;

    private bool isUp;

    private Vector3 worldSize;

    private bool isFever;//피버 타임

    //초기화
    public override void Awake()
    {
        base.Awake();

        level = MissionManagerScript.instance.selectedStage;//1,2,3셋중 하나

        // Health is 1000 at level 1, 1500 at level 2 and 2000 at level 3.
        GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
        GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;

        //기본 이동 속도
        initSpeed = 100.0f + Random.Range(0.0f, 200.0f);

        //현재 속도
        currentSpeed = initSpeed;

        // Top-right screen corner in world units; its y is the turning height used in Update.
        worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        // Identity rotation keeps Translate's local up equal to world up, so the bounce stays
        // purely vertical.
        transform.rotation = Quaternion.Euler(0, 0, 0);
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

        //포커스 버튼이 눌려졌을때
        if (GameManagerScript.instance.isFocusButtonClicked == true)
        {
            //느려질 배율
            currentSpeed = initSpeed * getFocusSlowRate();
        }
        else
        {
            currentSpeed = initSpeed;
        }

        // isUp starts false, so the boss first moves down. It reverses once past ±worldSize.y,
        // overshooting by at most one frame's movement.
        if (isUp == true)
        {
            Vector3 d = new Vector3(0, 1, 0);
            d.Normalize();
            transform.Translate(d * currentSpeed * Time.deltaTime);

            if (transform.position.y > worldSize.y)
            {
                isUp = false;
            }
        }
        else
        {
            Vector3 d = new Vector3(0, -1, 0);
            d.Normalize();
            transform.Translate(d * currentSpeed * Time.deltaTime);

            if (transform.position.y < -worldSize.y)
            {
                isUp = true;
            }
        }

        //총알 발사 처리
        if (multiExplosionNumber == 0)
        {
            //슈팅하기(1p)
            shotProcess1st();

            //슈팅하기(2p)
            shotProcess2nd();

            //슈팅하기(3p)
            shotProcess3rd();
        }

        // Fever is one-way, and this flash also forces alpha to 1.
        if (GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2)
        {
            float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5));
            spriteRenderer.color = new Color(1.0f, colorParam, colorParam, 1.0f);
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

    //슈팅 처리(1p)
    private void shotProcess1st()
    {
        // Each emitter fires every 20 frames, or every 10 in fever. multiple = frame / time, so
        // entering fever roughly doubles it and the stream's angle jumps.
        int time = 0;
        if (isFever == true)
        {
            time = 10;
        }
        else
        {
            time = 20;
        }

        int multiple = frame / time;

        if ((frame % time) == 0)
        {
            Vector3 p = new Vector3(transform.position.x + 100.0f, transform.position.y - 50.0f, transform.position.z);
            EnemyShot1Script s = Instantiate(enemyShot1Script, p, Quaternion.identity);
            // The right-low emitter fires at 0° plus 10° per volley. For example, at frame 40
            // outside fever multiple is 2, so the three emitters fire at 20°, 140° and 260°.
            s.transform.rotation = Quaternion.Euler(0, 0, 360 + (multiple * 10));
            s.initSpeed = 150.0f;
        }
    }

    //슈팅 처리(2p)
    private void shotProcess2nd()
    {
        int time = 0;
        if (isFever == true)
        {
            time = 10;
        }
        else
        {
            time = 20;
        }

        int multiple = frame / time;

        if ((frame % time) == 0)
        {
            Vector3 p = new Vector3(transform.position.x - 100.0f, transform.position.y - 50.0f, transform.position.z);
            EnemyShot1Script s = Instantiate(enemyShot1Script, p, Quaternion.identity);
            // The left-low emitter is offset 120° from the first (480 mod 360).
            s.transform.rotation = Quaternion.Euler(0, 0, 480 + (multiple * 10));
            s.initSpeed = 150.0f;
        }
    }

    //슈팅 처리(3p)
    private void shotProcess3rd()
    {
        int time = 0;
        if (isFever == true)
        {
            time = 10;
        }
        else
        {
            time = 20;
        }

        int multiple = frame / time;

        if ((frame % time) == 0)
        {
            Vector3 p = new Vector3(transform.position.x, transform.position.y + 50.0f, transform.position.z);
            EnemyShot1Script s = Instantiate(enemyShot1Script, p, Quaternion.identity);
            // The top emitter is offset 240° (600 mod 360).
            s.transform.rotation = Quaternion.Euler(0, 0, 600 + (multiple * 10));
            s.initSpeed = 150.0f;
        }
    }
}
