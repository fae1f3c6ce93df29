/*
 * A spinning shell that rises at 250 units per second while its x is recomputed from the spawn
 * point every frame. The public static type counter is shared by every instance. It gives each new
 * shell a path index modulo 1, 2 or 3 by level, so the copies that shot4Process spawns together
 * take different paths. The level is read once in Awake, so later level changes don't affect
 * shells already in flight.
 */
using UnityEngine;

public class UpgradeShot4Script : MonoBehaviour {
    private int level;
    private float speed;
    public static int type;
    private int selectedType;
    private float speedSub;
    private Vector3 origin;

    private int frame;

    private void Awake() {
        this.level = MissionManagerScript.instance.user.shot4Level;
        this.speed = 250F;

        if (this.level < 3) {
            type %= 1;
        } else if (this.level < 5) {
            type %= 2;
        } else {
            type %= 3;
        }

        this.selectedType = type;
        type++;

        // Below level 3 every shell flies straight. Levels 3 to 4 give two mirrored weaving shells
        // shifted by -30 and +30. Level 5 and above adds a straight centre shell as type 0.
        if ( this.level < 3 ) {
            this.speedSub = 0F;
        } else if (this.level < 5) {
            switch (this.selectedType) {
                case 0:
                    this.speedSub = -30F;
                    break;
                case 1:
                    this.speedSub = 30F;
                    break;
            }
        } else {
            switch (this.selectedType) {
                case 0:
                    this.speedSub = 0F;
                    break;
                case 1:
                    this.speedSub = -30F;
                    break;
                case 2:
                    this.speedSub = 30F;
                    break;
            }
        }

        // Stored so the sway is computed fresh from the spawn x each frame instead of adding up.
        this.origin = this.transform.position;
    }

    private void Update() {
        float x = 0F;

        if (this.level < 3) {
            x = this.origin.x;
            this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 45F));
        } else if ( this.level < 5) {
            switch (this.selectedType) {
                case 0:
                    this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 30F));
                    // x is origin.x plus or minus 90 times sin(10 degrees times frame), plus
                    // speedSub, which gives one full sway every 36 frames. At frame 9, sin is 1,
                    // so type 0 sits at origin.x + 60.
                    x = this.origin.x + 90F * Mathf.Sin(Mathf.Deg2Rad * (this.frame * 10F)) + this.speedSub;
                    break;
                case 1:
                    this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 30F));
                    x = this.origin.x + -90F * Mathf.Sin(Mathf.Deg2Rad * (this.frame * 10F)) + this.speedSub;
                    break;
            }
        } else {
            switch (this.selectedType) {
                case 0:
                    x = this.origin.x;
                    this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 30F));
                    break;
                case 1:
                    this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 30F));
                    x = this.origin.x + 90F * Mathf.Sin(Mathf.Deg2Rad * (this.frame * 10F)) + this.speedSub;
                    break;
                case 2:
                    this.transform.rotation = Quaternion.Euler(0F, 0F, (this.frame * 30F));
                    x = this.origin.x + -90F * Mathf.Sin(Mathf.Deg2Rad * (this.frame * 10F)) + this.speedSub;
                    break;
            }
        }

        // Only y builds on the current position. x is set absolutely by the branch above.
        this.transform.position = new Vector3(x, this.transform.position.y + this.speed * Time.deltaTime, 0F);

        this.frame++;
    }

    private void OnBecameInvisible() {
        Destroy(this.gameObject);
    }
}
