/*
 * Boss with the shared move-down-then-drift pattern, stage-scaled armor, half-armor red flash and
 * contact damage. It fires bursts of three side-by-side shots during part of each cycle, and it
 * spawns Enemy3 minions in pairs, one to each side and above it. Fever shortens both cycles, and
 * firing stops once BaseBossScript's death explosions begin.
 */
using UnityEngine;

public class Boss11Script : BaseBossScript
{
    private const int BASE_ARMOR = 1000;

    private float initSpeed;

    private int frame = 0;

    private int level;

    private float currentSpeed;

    public EnemyShot1Script enemyShot1Script;

    public Enemy3Script enemy3Script;

    //　　  0 : none
    //　　  1 : right
    //　　  2 : left
    private int movingType;

    bool isFever = false;

    public override void Awake()
    {
        base.Awake();

        this.level = MissionManagerScript.instance.selectedStage;
        // Armor is 1000 at stage 1 and grows by 500 per stage.
        GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * this.level + 0.5f);
        GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;
        // Random base speed from 100 up to 300.
        initSpeed = 100 + Random.Range(0, 200f);
        currentSpeed = initSpeed;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        this.movingType = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManagerScript.instance.isPause)
        {
            return;
        }

        // Focus scales the base speed by getFocusSlowRate.
        if (GameManagerScript.instance.isFocusButtonClicked)
        {
            this.currentSpeed = this.initSpeed * getFocusSlowRate();
        }
        else
        {
            this.currentSpeed = this.initSpeed;
        }

        if (this.frame < 30)
        {
            var direction = new Vector3(0, -1, 0);
            direction.Normalize();
            transform.Translate(direction * currentSpeed * Time.deltaTime);
            // Only the roll on the last entry frame, 29, sets the drift direction.
            this.movingType = Random.Range(1, 3);
        }
        else
        {
            var direction = new Vector3();

            if (this.movingType == 1)
            {
                direction = new Vector3(1, 0, 0);
            }
            else
            {
                direction = new Vector3(-1, 0, 0);
            }


            direction.Normalize();
            // Drift is a quarter of the current speed.
            transform.Translate(direction * currentSpeed * Time.deltaTime * 0.25f);

            var screenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

            // Turns back at the right edge or its mirrored left edge.
            if (transform.position.x > screenPoint.x)
            {
                this.movingType = 2;
            }
            if (transform.position.x < -screenPoint.x)
            {
                this.movingType = 1;
            }

            // All three patterns stop once the first death explosion has played.
            if (this.multiExplosionNumber == 0)
            {
                this.shotProcess1st();
                this.shotProcess2nd();
                this.shotProcess3rd();
            }
        }

        // Below half armor the boss pulses red and fever shortens the cycles.
        if (GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2)
        {
            var colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * this.frame * 5));
            this.spriteRenderer.color = new Color(1, colorParam, colorParam, 1);
            isFever = true;
        }

        this.frame += 1;
    }

    /// <summary>
    /// Contact damage of 5 repeats every physics step while overlapping.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerScript player = other.gameObject.GetComponent<PlayerScript>();
            player.damageProcess(5, true);
        }
        if (other.gameObject.tag == "Cooperation")
        {
            CooperationScript cooperation = other.gameObject.GetComponent<CooperationScript>();
            cooperation.damageProcess(5, true);
        }
        if (other.gameObject.tag == "Shield")
        {
            Shot4Script shot4 = other.gameObject.GetComponent<Shot4Script>();
            shot4.damageProcess(5);
        }
    }

    void shotProcess1st()
    {
        var shotFullInterval = 0;
        if (isFever)
        {
            shotFullInterval = 195;
        }
        else
        {
            shotFullInterval = 300;
        }

        // In each 300-frame cycle (195 in fever), volleys fire on every third frame for the first
        // 120 frames. That makes 40 volleys, then 180 quiet frames (75 in fever).
        if (this.frame % shotFullInterval < 120 && this.frame % 3 == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                // The three shots sit at x − 45, x − 15 and x + 15.
                Vector3 pos = new Vector3(transform.position.x - 45 + 30 * i, transform.position.y, transform.position.z);

                EnemyShot1Script enemyShot1 = Instantiate(this.enemyShot1Script, pos, Quaternion.identity);
                enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 180);
                enemyShot1.initSpeed = 300;
            }
        }
    }

    void shotProcess2nd()
    {
        var shotFullInterval = 0;
        if (isFever)
        {
            shotFullInterval = 120;
        }
        else
        {
            shotFullInterval = 240;
        }
        // Runs on the same frames as shotProcess3rd, so Enemy3 minions appear in pairs every 240
        // frames, or 120 in fever.
        if (this.frame % shotFullInterval == 0)
        {
            // Right-hand minion, 200 units right of and 100 units above the boss.
            Vector3 pos = new Vector3(transform.position.x + 200, transform.position.y + 100, transform.position.z);
            Instantiate(this.enemy3Script, pos, Quaternion.identity);
        }
    }

    void shotProcess3rd()
    {
        var shotFullInterval = 0;
        if (isFever)
        {
            shotFullInterval = 120;
        }
        else
        {
            shotFullInterval = 240;
        }
        if (this.frame % shotFullInterval == 0)
        {
            // Left-hand minion, mirrored 200 units to the left.
            Vector3 pos = new Vector3(transform.position.x - 200, transform.position.y + 100, transform.position.z);
            Instantiate(this.enemy3Script, pos, Quaternion.identity);
        }
    }

}
