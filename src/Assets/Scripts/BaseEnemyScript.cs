using UnityEngine;

// 적 기본 형태.
public class BaseEnemyScript : MonoBehaviour
{
    public float armor;

    public GameObject explosionFX;
    public GameObject hitFX;

    // 처리중 죽은 판정시에는 폭발 + 내 콘텐츠 삭제
    // 그렇지 않을때에는 타격음
    // 그렇지 않을때에는 타격 이펙트 출력
    public virtual void Awake()
    {
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }


    #region 데미지 처리;
    /// <summary>
    /// Armor at or below zero means already destroyed, so later hits return early and the
    /// explosion, score point and Destroy happen only once. In game mode 4 every hit counts ten
    /// times.
    /// </summary>
    public virtual void damageProcess(float damage, bool isSilence)
    {
        //이미 파괴되었을때
        if (armor <= 0.0f)
        {
            return;
        }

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

            //랭크 스코어 증가
            GameManagerScript.instance.rankScore += 1;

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

    #region 포커스 슬로 배율
    /// <summary>
    /// Speed multiplier applied while focus is held: (55 - level * 5) / 100. Level 0 gives 0.55,
    /// level 9 gives 0.10, and booster always forces level 9.
    /// </summary>
    public float getFocusSlowRate()
    {
        int level = MissionManagerScript.instance.user.shot10Level;
        if (MissionManagerScript.instance.isBooster)
        {
            level = 9;
        }

        float slowRate = (55 - level * 5) * 0.01f;

        return slowRate;
    }
    #endregion
}
