/*
 * Shared base for bosses: it caches the collider and sprite and subtracts each hit from the shared
 * boss armor in GameManagerScript. When armor reaches zero it starts a repeating explosion
 * sequence. After the last explosion it removes every enemy shot, deals huge damage to every
 * object tagged Enemy, spawns a bomb effect and destroys the boss. Subclasses call base.Awake and
 * check multiExplosionNumber to stop firing once the sequence has begun.
 */
using UnityEngine;

public class BaseBossScript : MonoBehaviour
{
    private const int MAX_EXPLOSION_NUMBER = 25;

    public GameObject explosionFX;
    public GameObject hitFX;
    public GameObject bombFX;
    public BoxCollider2D boxCollider2D;
    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Number of death explosions played so far; it stays 0 while the boss is alive.
    /// </summary>
    public int multiExplosionNumber;

    public virtual void Awake()
    {
        this.boxCollider2D = GetComponent<BoxCollider2D>();
        this.spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnBecameInvisible()
    {

    }

    /// <summary>
    /// Armor at or below zero means the boss is already dying, so later hits are ignored and the
    /// death sequence is not started twice.
    /// </summary>
    public virtual void damageProcess(float damage, bool isSilence)
    {
        if (GameManagerScript.instance.boss <= 0)
        {
            return;
        }

        // In game mode 4 every hit counts ten times, so 3 damage removes 30 armor.
        if (MissionManagerScript.instance.gameMode == 4)
        {
            damage *= 10;
        }

        GameManagerScript.instance.boss -= damage;
        // Clamps armor to zero, calls multiExplosion every 0.15 seconds, disables the collider so
        // no more hits land, and makes the sprite partly transparent.
        if (GameManagerScript.instance.boss <= 0)
        {
            GameManagerScript.instance.boss = 0;
            this.InvokeRepeating("multiExplosion", 0, 0.15f);
            this.boxCollider2D.enabled = false;
            this.spriteRenderer.color = new Color(1, 1, 1, 0.6588236f);
        }
        else
        {
            // Silent hits still lower armor but skip the sound and effect; visible hits place the
            // effect within 100 units of the boss's centre on each axis.
            if (!isSilence)
            {
                Vector3 pos = new Vector3(transform.position.x + Random.Range(-100f, 100f), transform.position.y + Random.Range(-100f, 100f), 0);
                SoundManagerScript.instance.playHit();
                Instantiate(hitFX, pos, Quaternion.identity);
            }
        }
    }

    void multiExplosion()
    {
        // With 25 explosions 0.15 seconds apart, the final call comes about 3.75 seconds after
        // death.
        if (this.multiExplosionNumber < MAX_EXPLOSION_NUMBER)
        {
            Vector3 pos = new Vector3(transform.position.x + Random.Range(-100f, 100f), transform.position.y + Random.Range(-100f, 100f), 0);
            SoundManagerScript.instance.playExplosion();
            Instantiate(explosionFX, pos, Quaternion.identity);
            this.multiExplosionNumber += 1;
        }
        else
        {

            this.spriteRenderer.color = new Color(1, 1, 1, 0);
            SoundManagerScript.instance.playBomb();
            bombProcess();
            // Destroying the object also ends the repeating invoke, so this branch runs once.
            Destroy(this.gameObject);
        }
    }

    private void bombProcess()
    {
        // Passed with the silent flag to every object tagged Enemy below.
        int damage = 999999;
        {

            GameObject[] objs = GameObject.FindGameObjectsWithTag("EnemyShot");

            for (int i = 0; i < objs.Length; i++)
            {
                Destroy(objs[i]);
            }
        }

        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");

            for (int i = 0; i < objs.Length; i++)
            {
                BaseEnemyScript enemy = objs[i].GetComponent<BaseEnemyScript>();
                enemy.damageProcess(damage, true);
            }
        }

        Instantiate(this.bombFX, transform.position, Quaternion.identity);
    }

    public float getFocusSlowRate()
    {
        var slowLv = MissionManagerScript.instance.user.shot10Level;
        if (MissionManagerScript.instance.isBooster)
        {
            slowLv = 9;
        }
        // The rate falls by 0.05 per level: level 0 gives 0.55, and level 9 (forced while boosted)
        // gives 0.10, so focus slows bosses more as the upgrade grows.
        float slowRate = (55 - slowLv * 5) * 0.01f;
        return slowRate;
    }

}
