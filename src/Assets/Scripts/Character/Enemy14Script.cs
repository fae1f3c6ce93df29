/*
 * Makes a homing enemy that turns toward the player on every frame, moves along its new heading at
 * a random 100 to 300 units per second, and fades in as it gets close. Update sets the rotation
 * before moving, so each step uses the fresh heading, and then sets alpha from the distance. Its
 * armor uses base 30 scaled by level. Overlap with the player, a cooperation unit or a shield
 * deals 5 damage on every physics step.
 */
using UnityEngine;

public class Enemy14Script : BaseEnemyScript
{
    const int BASE_ARMOR = 30;
    float initSpeed;
    float currentSpeed;
    private int level;
    private GameObject player;
    public SpriteRenderer spriteRenderer;

    public override void Awake()
    {
        base.Awake();

        player = GameObject.FindGameObjectWithTag ("Player");
        spriteRenderer = GetComponent<SpriteRenderer> ();
        // The sprite starts fully transparent until Update works out the distance-based alpha.
        spriteRenderer.color = new Color(1f, 1f, 1f, 0f);

        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }

        armor = BASE_ARMOR * (0.5f * level + 0.5f);
        // The speed is drawn once per enemy, so each one keeps its own pace for its whole life.
        initSpeed = 100 + Random.Range (0f, 200f);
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

        // With no player, the last heading is kept and the enemy goes on in a straight line.
        if (player != null) {
            Transform playerTransform = player.transform;
            float deg = Util.degreeBetweenPosition(transform.position, playerTransform.position);
            // The rotation must be set before Translate below, because Translate moves along local
            // up.
            transform.rotation = Quaternion.Euler(0f, 0f, 360f - deg);
        }

        Vector3 initDirection = new Vector3 (0f, 1f, 0f);
        initDirection.Normalize ();
        transform.Translate (initDirection * currentSpeed * Time.deltaTime);

        if (player != null) {
            float distance = Vector3.Distance (transform.position, player.transform.position);
            // At distance 0 alpha is 1, at 375 it is 0.5, and at 750 or more it is 0 or less.
            float alpha = 1f - (distance / 750f);
            spriteRenderer.color = new Color (1f, 1f, 1f, alpha);
        } else {
            spriteRenderer.color = new Color (1f, 1f, 1f, 0f);
        }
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
}
