using UnityEngine;

//적 10(감시자);
public class Enemy10Script : BaseEnemyScript
{
    private const int BASE_ARMOR = 30;//기본 체력

    private float initSpeed;
    private float currentSpeed;

    private int frame;
    private int level;

    //슈팅하기 위한 변수들
    //적 총알1 스크립트
    public EnemyShot1Script enemyShot1Script;

    private Vector3 targetPosition;

    private Vector3 worldSize;

    //초기화
    public override void Awake()
    {
        base.Awake();

        //미션 모드에 따른 레벨 계산
        if (MissionManagerScript.instance.gameMode == 9)
        {
            // In mode 9 rank score is zero-based, so one is added.
            level = GameManagerScript.instance.rankScore + 1;
        }
        else
        {
            level = MissionManagerScript.instance.selectedStage;
        }

        // Example: level 1 gives 30 armor, level 3 gives 60.
        armor = BASE_ARMOR * (0.5f * level + 0.5f);

        //기본 이동 속도
        initSpeed = 100.0f + Random.Range(0.0f, 200.0f);

        //현재 속도
        currentSpeed = initSpeed;

        // Screen corner in world space; with a centred camera these are the half-width and
        // half-height.
        worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        //초기 타겟 지점
        targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y);

        float rotateDegree = Util.degreeBetweenPosition(transform.position, targetPosition);
        transform.rotation = Quaternion.Euler(0, 0, 360 - rotateDegree);
    }

    //실행
    // Update is called once per frame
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

        Vector3 d = new Vector3(0, 1, 0);
        d.Normalize();
        // Translate works in local space, so the enemy flies along the heading set in Awake, at
        // 100 to 300 units per second.
        transform.Translate(d * currentSpeed * Time.deltaTime);

        //총알 발사 처리
        shotProcess();

        // Counted only while unpaused, so pausing also holds the firing timer.
        frame++;
    }

    //플레이어 충돌체
    private void OnTriggerStay2D(Collider2D other)
    {
        //충돌체가 플레이어 본체인 경우
        if (other.gameObject.tag == "Player")
        {
            PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
            // Applied on every physics step while overlapping, not once per contact.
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

    //슈팅 처리
    void shotProcess()
    {
        //60프레임마다 진행 방향으로 발사
        int time = 60;

        // Frame starts at zero, so the first shot comes on the first unpaused frame; the interval
        // counts frames, not seconds.
        if ((frame % time) == 0)
        {
            EnemyShot1Script s = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
            // Bullet inherits the enemy's heading.
            s.transform.rotation = transform.rotation;
            s.initSpeed = 75.0f;
        }
    }
}
