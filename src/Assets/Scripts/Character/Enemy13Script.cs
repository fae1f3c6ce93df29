/*
 * Makes an enemy that drifts down while hidden from a distant player, fades in as the player gets
 * closer, and bursts into a 12-way ring of shots when its armor runs out. Awake finds the player
 * once and starts the sprite fully transparent. Update moves the enemy, sets alpha from the
 * distance and pulses the green and blue channels. The overridden damageProcess applies hits,
 * plays the death effects, raises rankScore and fires the ring. Overlap with the player, a
 * cooperation unit or a shield deals 5 damage on every physics step.
 */
using UnityEngine;

public class Enemy13Script : BaseEnemyScript
{
    const int BASE_ARMOR = 15;
    float initSpeed;
    float currentSpeed;
    private int frame;
    private int level;
    public EnemyShot1Script enemyShot1Script;
    private GameObject player;
    public SpriteRenderer spriteRenderer;

    public override void Awake()
    {
        base.Awake();

        player = GameObject.FindGameObjectWithTag ("Player");
        spriteRenderer = GetComponent<SpriteRenderer> ();
        // Alpha 0 keeps the sprite hidden until Update first works out the distance-based value.
        spriteRenderer.color = new Color(1f, 1f, 1f, 0f);

        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }

        armor = BASE_ARMOR * (0.5f * level + 0.5f);
        initSpeed = 50 + Random.Range (0f, 100f);
        currentSpeed = initSpeed;
        transform.rotation = Quaternion.Euler (0f, 0f, 180f);
    }

    void Update ()
    {
        if (GameManagerScript.instance.isPause)
            return;

        if (GameManagerScript.instance.isFocusButtonClicked) {
            currentSpeed = initSpeed * getFocusSlowRate ();
        } else {
            currentSpeed = initSpeed;
        }

        Vector3 initDirection = new Vector3 (0f, 1f, 0f);
        initDirection.Normalize ();
        transform.Translate (initDirection * currentSpeed * Time.deltaTime);

        if (player != null) {
            float distance = Vector3.Distance (transform.position, player.transform.position);
            // Alpha falls linearly with distance: 0 units gives 1, 375 gives 0.5, and 750 or more
            // gives 0 or less.
            float alpha = 1f - (distance / 750f);
            // |sin(frame * 5 degrees)| repeats every 36 frames. At frame 0 green and blue are 0, a
            // red tint; at frame 18 they are 1, white.
            float colorCycle = Mathf.Abs (Mathf.Sin (Mathf.Deg2Rad * frame * 5f));
            spriteRenderer.color = new Color (1f, colorCycle, colorCycle, alpha);
        } else {
            float colorCycle = Mathf.Abs (Mathf.Sin (Mathf.Deg2Rad * frame * 5f));
            spriteRenderer.color = new Color (1f, colorCycle, colorCycle, 0f);
        }

        frame++;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") {
            PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
            playerScript.damageProcess(5, true);
        }
        if (other.gameObject.tag == "Cooperation") {
            CooperationScript cooperationScript = other.gameObject.GetComponent<CooperationScript>();
            cooperationScript.damageProcess(5, true);
        }
        if (other.gameObject.tag == "Shield") {
            Shot4Script shotScript = other.gameObject.GetComponent<Shot4Script>();
            shotScript.damageProcess(5);
        }
    }

    override public void damageProcess(float damage, bool isSilence){
        // Armor at or below 0 means the enemy has already died this frame. Returning here stops a
        // second explosion, score increase and ring before Destroy takes effect.
        if (armor <= 0) {
            return;
        }

        // In game mode 4 each hit counts ten times, so 3 damage removes 30 armor.
        if (MissionManagerScript.instance.gameMode == 4) {
            damage *= 10;
        }

        armor -= damage;
        if (armor <= 0) {
            SoundManagerScript.instance.playExplosion ();
            Instantiate (explosionFX, transform.position, Quaternion.identity);
            // In game mode 9, enemies made after this read their level as rankScore + 1, so each
            // kill raises their armor.
            GameManagerScript.instance.rankScore += 1;
            // The ring spawns at the current position, before Destroy removes the object.
            shotProcess ();
            Destroy (gameObject);
        } else {
            // Silent hits still lower armor, but they skip the hit sound and effect.
            if (!isSilence) {
                SoundManagerScript.instance.playHit ();
                Instantiate (hitFX, transform.position, Quaternion.identity);
            }
        }
    }

    private void shotProcess(){
        for (int i = 0; i < 12; i++) {
            EnemyShot1Script shotScript = Instantiate (enemyShot1Script, transform.position, Quaternion.identity);
            // Twelve shots 30 degrees apart cover the full circle: 0, 30, up to 330, after the 360
            // offset.
            shotScript.transform.rotation = Quaternion.Euler (0f, 0f, 360f + 30 * i);
            shotScript.initSpeed = 150f;
        }
    }
}
