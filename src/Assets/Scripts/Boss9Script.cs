/*
 * Boss that fires nothing and deals only contact damage. It dives across the screen toward a
 * random point on the far edge, turns after overshooting that edge by half a screen, and fades
 * into view only as it nears the player. Awake sets the shared boss health and the first downward
 * heading. Update moves it along its local up and calls checkTurn, which picks the next target,
 * heading and speed.
 */
using UnityEngine;

//보스 9 스크립트
//position:Rigidbody dynamic
public class Boss9Script : BaseBossScript
{
    private const int BASE_ARMOR = 500;//기본 체력

    private float initSpeed;
    private float currentSpeed;

    private int frame;
    private int level;

    private Vector3 targetPosition;

    private bool isUp;

    private Vector3 worldSize;

    private GameObject player;

    private bool isFever;//피버 타임

    //초기화
    public override void Awake()
    {
        base.Awake();

        player = GameObject.FindGameObjectWithTag("Player");

        level = MissionManagerScript.instance.selectedStage;//1,2,3셋중 하나

        // Health is 500 at level 1, 750 at level 2 and 1000 at level 3.
        GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
        GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;

        //기본 이동 속도
        initSpeed = 300.0f + Random.Range(0.0f, 600.0f);

        //현재 속도
        currentSpeed = initSpeed;

        // Top-right screen corner in world units; it bounds the targets and the turning heights.
        worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        //초기 타겟 지점
        targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y);

        // The heading is set only here and in checkTurn. Between turns the boss keeps this
        // rotation and does not steer toward targetPosition.
        float rotateDegree = Util.degreeBetweenPosition(transform.position, targetPosition);
        transform.rotation = Quaternion.Euler(0, 0, 360 - rotateDegree);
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

        // isUp starts false, matching the downward first target.
        Vector3 d = new Vector3(0, 1, 0);
        d.Normalize();
        transform.Translate(d * currentSpeed * Time.deltaTime);

        //턴 체크
        checkTurn();

        if (player != null)
        {
            float distance = Vector3.Distance(transform.position, player.transform.position);
            // Alpha = 1 - distance/750: opaque on contact, 0.5 at 375 units, and 0 or below from
            // 750 units on. With no player the boss is fully transparent.
            float alpha = 1 - distance / 750.0f;
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
        }
        else
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.0f);
        }

        // The fever flash keeps the distance-based alpha. isFever also doubles the speed chosen at
        // the next turn.
        if (GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2)
        {
            float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5));
            spriteRenderer.color = new Color(1.0f, colorParam, colorParam, spriteRenderer.color.a);
            isFever = true;
        }

        frame++;
    }

    //턴 처리
    private void checkTurn()
    {
        // Turning waits until y passes 1.5 times the half-height, half a screen beyond the edge,
        // so the boss leaves view before reversing. The new target lies the same distance beyond
        // the opposite edge.
        if (isUp == true)
        {
            //충분히 위로 올라갔을 경우
            if (transform.position.y > (worldSize.y * 1.5f))
            {
                targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), -(worldSize.y * 1.5f), 0);

                float rotateDegree = Util.degreeBetweenPosition(transform.position, targetPosition);
                transform.rotation = Quaternion.Euler(0, 0, 360 - rotateDegree);

                isUp = false;

                // The new leg speed is 300-900, or 600-1800 in fever. currentSpeed takes it at
                // once, and Update reapplies the focus slow on the next frame.
                initSpeed = 300.0f + Random.Range(0.0f, 600.0f);

                if (isFever == true)
                {
                    initSpeed = initSpeed * 2;
                }

                currentSpeed = initSpeed;
            }
        }
        else
        {
            //충분히 아래로 내려갔을 경우
            if (transform.position.y < -(worldSize.y * 1.5f))
            {
                targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), (worldSize.y * 1.5f), 0);

                float rotateDegree = Util.degreeBetweenPosition(transform.position, targetPosition);
                transform.rotation = Quaternion.Euler(0, 0, 360 - rotateDegree);

                isUp = true;

                initSpeed = 300.0f + Random.Range(0.0f, 600.0f);

                if (isFever == true)
                {
                    initSpeed = initSpeed * 2;
                }

                currentSpeed = initSpeed;
            }
        }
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
}
