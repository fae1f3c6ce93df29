/*
 * Makes a light enemy with base armor 5 that drifts straight down at a fixed 100 units per second
 * and is slowed while the focus button is held. Awake sets the level-scaled armor and the
 * 180-degree facing, and Update only moves it. Overlap with the player, a cooperation unit or a
 * shield deals 5 damage on every physics step.
 */
using UnityEngine;

public class Enemy19_20Script : BaseEnemyScript
{
    const int BASE_ARMOR = 5;
    float initSpeed;
    float currentSpeed;
    private int frame;
    private int level;

    public override void Awake()
    {
        base.Awake();

        if (MissionManagerScript.instance.gameMode == 9) {
            level = GameManagerScript.instance.rankScore + 1;
        } else {
            level = MissionManagerScript.instance.selectedStage;
        }

        // With base 5, level 1 gives armor 5 and level 3 gives 5 * 2 = 10.
        armor = BASE_ARMOR * (0.5f * level + 0.5f);
        // The speed is fixed, so every enemy of this kind moves at the same pace.
        initSpeed = 100f;
        currentSpeed = initSpeed;
        transform.rotation = Quaternion.Euler (0f, 0f, 180f);
    }

    void Update ()
    {
        // While paused, the enemy neither moves nor advances its frame counter.
        if (GameManagerScript.instance.isPause)
            return;

        if (GameManagerScript.instance.isFocusButtonClicked) {
            currentSpeed = initSpeed * getFocusSlowRate ();
        } else {
            currentSpeed = initSpeed;
        }

        Vector3 initDirection = new Vector3 (0f, 1f, 0f);
        initDirection.Normalize ();
        // The 180-degree facing from Awake turns local up into world down.
        transform.Translate (initDirection * currentSpeed * Time.deltaTime);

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
}
