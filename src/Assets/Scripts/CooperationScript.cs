/*
 * Helper ship that trails the player, fires the player's unlocked shot options at rates set by
 * each option's upgrade level, and takes contact damage until its armor runs out. Update moves it,
 * then calls the seven option routines in order on each unpaused frame. Each routine fires only
 * when frame is a multiple of its interval, and the two coroutines spread their later shots over
 * 0.25 s waits. Contact with enemies and bosses hurts both sides through their damageProcess
 * methods.
 */
using UnityEngine;
using System.Collections;

//DB(도우미);
public class CooperationScript : MonoBehaviour
{
    private const int BASE_ARMOR = 100;//기본 체력

    //총알 스크립트
    public Shot1Script shot1Script;
    public Shot2Script shot2Script;
    public Shot3Script shot3Script;
    public Shot4Script shot4Script;
    public Shot5Script shot5Script;
    public Shot6Script shot6Script;
    public Shot7Script shot7Script;
    public Shot7SubScript shot7SubScript;

    private int level;
    private float speed;
    private GameObject player;
    private int frame;

    public GameObject explosionFX;//폭발 이펙트
    public GameObject hitFX;//히트 이펙트

    private float armor;

    private void Awake()
    {
        speed = 200;
        level = MissionManagerScript.instance.selectedStage;

        // Armor depends on the stage: 100 at level 1, 150 at level 2 and 200 at level 3.
        armor = BASE_ARMOR * (0.5f * level + 0.5f);

        // The player is looked up only once. If the player is gone, the helper stops moving but
        // keeps firing.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    #region 실행
    // Update is called once per frame
    void Update()
    {
        //일시정지 상태일경우
        if (GameManagerScript.instance.isPause == true)
        {
            return;
        }

        if (player != null)
        {
            PlayerScript playerScript = player.GetComponent<PlayerScript>();
            Vector3 playerPosition = playerScript.transform.position;
            float distance = Vector3.Distance(transform.position, playerPosition);
            // The helper closes in at 200 units per second only while farther than 100 units, so
            // it hovers near the player instead of sitting on it.
            if (distance > 100.0f)
            {
                transform.position = Vector3.MoveTowards(transform.position, playerPosition, speed * Time.deltaTime);
            }
        }

        //옵션1
        shot1Process();

        //옵션2
        shot2Process();

        //옵션3
        StartCoroutine("shot3Process");

        //옵션4
        shot4Process();

        //옵션5
        StartCoroutine("shot5Process");

        //옵션6
        shot6Process();

        //옵션7
        shot7Process();

        // frame rises after the options run, so on frame 0 every unlocked option fires at once.
        // Intervals are counted in frames, not seconds.
        frame++;
    }
    #endregion

    #region 충돌체
    //DB 충돌체
    private void OnTriggerStay2D(Collider2D other)
    {
        //충돌체가 적인 경우
        if (other.gameObject.tag == "Enemy")
        {
            // Each physics step of overlap deals a silent 5 damage to the enemy or boss touched.
            BaseEnemyScript baseEnemyScript = other.gameObject.GetComponent<BaseEnemyScript>();
            baseEnemyScript.damageProcess(5.0f, true);
        }
        //충돌체가 보스인 경우
        else if (other.gameObject.tag == "Boss")
        {
            BaseBossScript baseBossScript = other.gameObject.GetComponent<BaseBossScript>();
            baseBossScript.damageProcess(5.0f, true);
        }
    }
    #endregion

    #region 옵션1(샷 관련);
    //샷1 처리
    private void shot1Process()
    {
        //1~2: 매 10프레임마다
        //3~4: 매 5프레임마다
        //5~: 매 3프레임마다
        int level = MissionManagerScript.instance.user.shot1Level;
        // This local level is the option's upgrade level and hides the stage-level field. Levels
        // 1-2 fire every 10 frames, 3-4 every 5, and 5 and up every 3; level 0 never fires.
        int fireRate = 10;
        if (level < 3)
        {
            fireRate = 10;
        }
        else if (level < 5)
        {
            fireRate = 5;
        }
        else
        {
            fireRate = 3;
        }
        if (level > 0 && frame % fireRate == 0)
        {
            Instantiate(shot1Script, transform.position, Quaternion.identity);
        }
    }
    #endregion

    #region 옵션2(우주선 샷 관련);
    //샷2 처리
    private void shot2Process()
    {
        //1~2: 매 10프레임마다
        //3~4: 매 5프레임마다
        //5~: 매 3프레임마다
        int level = MissionManagerScript.instance.user.shot2Level;
        int fireRate = 10;
        if (level < 3)
        {
            fireRate = 10;
        }
        else if (level < 5)
        {
            fireRate = 5;
        }
        else
        {
            fireRate = 3;
        }
        if (level > 0 && frame % fireRate == 0)
        {
            // The shot aims at the first object tagged Enemy, or else the first tagged Boss; with
            // neither the angle stays 0. The Util.degreeBetweenPosition result is applied as 360 -
            // degree, the same way the enemies face their targets.
            float degree = 0;
            //적과 보스를 겸하여 기본 타겟 탐색
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
            if (enemys.Length > 0)
            {
                BaseEnemyScript enemyScript = enemys[0].GetComponent<BaseEnemyScript>();
                Vector3 targetPosition = enemyScript.transform.position;
                degree = Util.degreeBetweenPosition(transform.position, targetPosition);
            }
            else if (bosses.Length > 0)
            {
                BaseBossScript bossScript = bosses[0].GetComponent<BaseBossScript>();
                Vector3 targetPosition = bossScript.transform.position;
                degree = Util.degreeBetweenPosition(transform.position, targetPosition);
            }
            Shot2Script s = Instantiate(shot2Script, transform.position, Quaternion.identity);
            s.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
        }
    }
    #endregion

    #region 옵션3(우주선 샷2 관련);
    //샷3 처리
    IEnumerator shot3Process()
    {
        int level = MissionManagerScript.instance.user.shot3Level;
        // StartCoroutine runs this check at once every frame, and only multiples of 60 get past
        // it. One pair fires at levels 1-2, two pairs at 3-4 and three pairs from 5, with pairs
        // 0.25 s apart. Pairs after a wait spawn wherever the helper is at that moment.
        int fireRate = 60;

        //매 60프레임마다 2발씩, 레벨에 따라 0.25초 간격으로 반복
        if (level > 0 && frame % fireRate == 0)
        {
            if (level < 3)
            {
                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);
            }
            else if (level < 5)
            {
                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                yield return new WaitForSeconds(0.25f);

                Instantiate(shot3Script, transform.position, Quaternion.identity);

                Instantiate(shot3Script, transform.position, Quaternion.identity);
            }
        }
    }
    #endregion

    #region 옵션4(우주선 밀폐, 방패 관련);
    //샷4 처리
    private void shot4Process()
    {
        int level = MissionManagerScript.instance.user.shot4Level;
        // Every 120 frames it spawns one shield at levels 1-2, two at 3-4 and three from 5, all at
        // the helper's position.
        int fireRate = 120;
        if (level > 0 && frame % fireRate == 0)
        {
            if (level < 3)
            {
                Instantiate(shot4Script, transform.position, Quaternion.identity);
            }
            else if (level < 5)
            {
                Instantiate(shot4Script, transform.position, Quaternion.identity);
                Instantiate(shot4Script, transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(shot4Script, transform.position, Quaternion.identity);
                Instantiate(shot4Script, transform.position, Quaternion.identity);
                Instantiate(shot4Script, transform.position, Quaternion.identity);
            }
        }
    }
    #endregion

    #region 옵션5(우주선 유도 미사일 관련);
    //샷5 처리
    IEnumerator shot5Process()
    {
        //2초 주고
        int level = MissionManagerScript.instance.user.shot5Level;
        int fireRate = 120;

        // The missile count equals the level, capped at 5. Every 120 frames the missiles leave one
        // by one 0.25 s apart, so five missiles span one second.
        if (level > 5)
        {
            level = 5;
        }

        if (level > 0 && frame % fireRate == 0)
        {
            for (int i = 0; i < level; i++)
            {
                Instantiate(shot5Script, transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.25f);//한 점 차이로 연속 미사일 발사
            }
        }
    }
    #endregion

    #region 옵션6(우주선 씨름봇 관련);
    //샷6 처리
    private void shot6Process()
    {
        int level = MissionManagerScript.instance.user.shot6Level;
        // The interval is 180 frames at levels 1-2, 90 at 3-4 and 54 from 5.
        int fireRate = 180;//3초 주고
        if (level < 3)
        {
            fireRate = 180;
        }
        else if (level < 5)
        {
            fireRate = 90;
        }
        else
        {
            fireRate = 54;
        }
        if (level > 0 && frame % fireRate == 0)
        {
            Instantiate(shot6Script, transform.position, Quaternion.identity);
        }
    }
    #endregion

    #region 옵션7(우주선 자가 낙하 31);
    //샷7 처리
    private void shot7Process()
    {
        int level = MissionManagerScript.instance.user.shot7Level;
        // Uses the same 10/5/3-frame schedule as option 1; each volley spawns one main shot and
        // one sub shot together.
        int fireRate = 10;
        if (level < 3)
        {
            fireRate = 10;
        }
        else if (level < 5)
        {
            fireRate = 5;
        }
        else
        {
            fireRate = 3;
        }
        if (level > 0 && frame % fireRate == 0)
        {
            Instantiate(shot7Script, transform.position, Quaternion.identity);
            Instantiate(shot7SubScript, transform.position, Quaternion.identity);
        }
    }
    #endregion

    #region 데미지 처리;

    /// <summary>
    /// Life mode (gameMode 4) multiplies damage by 10, so a 5-point contact hit costs 50 and a
    /// level-1 helper with 100 armor falls after two. Reaching 0 or below plays the explosion and
    /// destroys the helper, and no rank score is added. Otherwise a non-silent hit plays the hit
    /// sound and effect.
    /// </summary>
    public void damageProcess(float damage, bool isSilence)
    {
        //라이프 모드에서는 데미지가 크게 설정됨
        if (MissionManagerScript.instance.gameMode == 4)
        {
            damage *= 10.0f;
        }

        armor -= damage;

        //파괴시
        if (armor <= 0.0f)
        {
            //사운드 매니져에 위임
            SoundManagerScript.instance.playExplosion();

            Instantiate(explosionFX, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        //파괴되지 않았을때
        else
        {
            //사일런스가 아닐때만 이펙트와 소리가 출력된다.
            if (!isSilence)
            {
                //사운드 매니져에 위임
                SoundManagerScript.instance.playHit();

                Instantiate(hitFX, transform.position, Quaternion.identity);
            }
        }
    }
    #endregion
}
