/*
 * Makes an enemy that picks a random point on the top edge, aims at it once, and flies straight
 * along that heading. Every 60 unpaused frames it fires a single slow shot in its direction of
 * travel. Awake sets armor (base 30 scaled by level), a speed of 100 to 300 and the heading.
 * Update moves the enemy, fires, then advances the frame counter. Overlap deals 5 damage on every
 * physics step.
 */
using UnityEngine;

public class Enemy11Script : BaseEnemyScript
{
    const int BASE_ARMOR = 30;
    float initSpeed;
    float currentSpeed;
    private int frame;
    private int level;
    public EnemyShot1Script enemyShot1Script;
    private Vector3 targetPosition;
    private Vector3 worldSize;

    public override void Awake()
    {
        base.Awake();

        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }

        armor = BASE_ARMOR * (0.5f * level + 0.5f);
        initSpeed = 100 + Random.Range (0f, 200f);
        currentSpeed = initSpeed;

        // ScreenToWorldPoint of the screen's top-right corner gives the world x and y that bound
        // the random target.
        worldSize = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height));
        // x is random between -worldSize.x and worldSize.x; y is worldSize.y, the top edge.
        targetPosition = new Vector3 (Random.Range(-worldSize.x, worldSize.x), worldSize.y, 0);
        float deg = Util.degreeBetweenPosition(transform.position, targetPosition);
        // No 180-degree facing is set here, so this rotation alone sets the direction that
        // Translate follows along local up.
        transform.rotation = Quaternion.Euler(0f, 0f, 360f - deg);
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

        shotProcess ();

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

    private void shotProcess(){
        int shotCycle = 60;
        // Shots fire at frames 0, 60, 120 and so on. The frame counter only advances while the
        // game is not paused.
        if (frame % shotCycle != 0) {
            return;
        }

        EnemyShot1Script shotScript = Instantiate (enemyShot1Script, transform.position, Quaternion.identity);
        // Copying the enemy's rotation sends the shot along the enemy's own flight path.
        shotScript.transform.rotation = transform.rotation;
        shotScript.initSpeed = 75f;
    }
}
