/*
 * A side-spreading shell. For its first 15 frames it slides sideways by a fixed amount per frame,
 * then it rises at 500 units per second. After frame 45 it spawns an explosion effect and destroys
 * itself. The static type counter is shared by all instances, so consecutive shells alternate
 * sides and spread wider at higher levels.
 */
using UnityEngine;

public class UpgradeShot3Script : MonoBehaviour {
    private int level;
    private float speed;
    private static int type;
    private int selectedType;
    private float speedSub;
    public Shot3ExplosionFXScript shot3ExplosionFXScript;

    private int frame;

    private void Awake() {
        this.level = MissionManagerScript.instance.user.shot3Level;
        this.speed = 500F;

        // The modulus limits the choice of offsets by level. At level 3 or 4, successive shells
        // get -2, 2, -4 and 4, and then the cycle repeats.
        if (this.level < 3) {
            type %= 2;
        } else if (this.level < 5) {
            type %= 4;
        } else {
            type %= 6;
        }

        this.selectedType = type;
        type++;

        switch (this.selectedType) {
            case 0:
                this.speedSub = -2F;
                break;
            case 1:
                this.speedSub = 2F;
                break;
            case 2:
                this.speedSub = -4F;
                break;
            case 3:
                this.speedSub = 4F;
                break;
            case 4:
                this.speedSub = -6F;
                break;
            case 5:
                this.speedSub = 6F;
                break;
        }
    }

    private void Update() {
        if (this.frame < 15) {
            // This sideways step is applied per frame and not scaled by deltaTime, so 15 frames at
            // -4 move the shell 60 units.
            this.transform.position = new Vector3(this.transform.position.x + this.speedSub, this.transform.position.y, 0F);
        } else {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + this.speed * Time.deltaTime, 0F);
        }

        if (this.frame > 45) {
            Instantiate(this.shot3ExplosionFXScript, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

        this.frame++;
    }

    private void OnBecameInvisible() {
        Destroy(this.gameObject);
    }
}
