/*
 * Sets this explosion's damage once in Awake from the shot6 level, forced to 9 when the booster is
 * on. It then deals that damage to each enemy or boss collider that enters its trigger. It
 * destroys itself when the particle system's main duration has passed.
 */
using UnityEngine;

public class Shot6ExplosionFXScript : MonoBehaviour {
    private int level;
    private float damage;

    void Awake () {
        // 부스터 장착시 레벨 9 적용
        if (MissionManagerScript.instance.isBooster) {
            level = 9;
        } else {
            level = MissionManagerScript.instance.user.shot6Level;
        }

        // 레벨별 폭발 데미지
        switch (level) {
            case 1: {
                    damage = 120;
                    break;
                }
            case 2: {
                    damage = 240;
                    break;
                }
            case 3: {
                    damage = 240;
                    break;
                }
            case 4: {
                    damage = 360;
                    break;
                }
            case 5: {
                    damage = 360;
                    break;
                }
            case 6: {
                    damage = 480;
                    break;
                }
            case 7: {
                    damage = 600;
                    break;
                }
            case 8: {
                    damage = 720;
                    break;
                }
            case 9: {
                    damage = 840;
                    break;
                }
        }

        //파티클 재생 완료시 제거
        Destroy(this.gameObject, this.GetComponent<ParticleSystem>().main.duration);
        this.GetComponent<Renderer>().sortingLayerName = "Particle";
    }

    /// <summary>
    /// This runs once per entry, not every frame, so a target inside the blast is hit once unless
    /// it leaves and re-enters. Passing false for isSilence lets an enemy that survives play its
    /// hit sound and effect. For example, at level 9 Enemy6Script takes 840 and fires its three
    /// thorn shots.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        // 적군 또는 보스에 닿으면 지정 데미지
        if (other.gameObject.tag == "Enemy") {
            BaseEnemyScript baseEnemyScript = other.gameObject.GetComponent<BaseEnemyScript>();
            baseEnemyScript.damageProcess(damage, false);
        } else if (other.gameObject.tag == "Boss") {
            BaseBossScript baseBossScript = other.gameObject.GetComponent<BaseBossScript>();
            baseBossScript.damageProcess(damage, false);
        }
    }
}
