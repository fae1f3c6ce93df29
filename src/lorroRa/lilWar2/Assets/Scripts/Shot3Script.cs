/*
 * Spread missile that first steps sideways for 15 frames and then climbs straight up. A static
 * counter gives successive missiles different sideways speeds, so each volley fans out.
 */
using UnityEngine;

public class Shot3Script : MonoBehaviour {

	private int level;
	private float speed;
	public Shot3ExplosionFXScript shot3ExplosionFXScript;
	private static int type;
	private int selectedType;
	private float speedSub;
	private int frame;
	
	void Awake () {
		//shot3 0~9, 0 is no shot
		if (MissionManagerScript.instance.isBooster) {
			this.level = 9;
		} else {
			this.level = MissionManagerScript.instance.user.shot3Level;
		}
		
		this.speed = 500.0f;
		// The counter cycles over 2, 4 or 6 types by level, matching how many missiles
		// PlayerScript sends per volley. Even types go left and odd types go right, with higher
		// types moving wider.
		if (this.level < 3) {
			Shot3Script.type %= 2;
		} else if (this.level < 5) {
			Shot3Script.type %= 4;
		} else {
			Shot3Script.type %= 6;
		}
		this.selectedType = Shot3Script.type;
		Shot3Script.type++;
		switch (this.selectedType) {
		case 0:
			this.speedSub = -2.0f;
			break;
		case 1:
			this.speedSub = 2.0f;
			break;
		case 2:
			this.speedSub = -4.0f;
			break;
		case 3:
			this.speedSub = 4.0f;
			break;
		case 4:
			this.speedSub = -6.0f;
			break;
		case 5:
			this.speedSub = 6.0f;
			break;
		}
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		if (this.frame < 15) {
			// The sideways step is per frame and not scaled by deltaTime. Example: type 3 moves +4
			// per frame, which is 60 units over 15 frames.
			transform.position = new Vector3 (transform.position.x + this.speedSub, transform.position.y, 0.0f);
		} else {
			transform.position = new Vector3 (transform.position.x, transform.position.y + (this.speed * Time.deltaTime), 0.0f);
		}
		
		this.frame++;
	}
	
	void OnBecameInvisible () {
		Destroy (gameObject);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			// Hitting an Enemy or Boss only spawns the explosion prefab at this spot and removes
			// the missile; this script applies no damage itself.
			Instantiate (this.shot3ExplosionFXScript, transform.position, Quaternion.identity);
			Destroy (gameObject);
		} else if (other.gameObject.tag == "Boss") {
			Instantiate (this.shot3ExplosionFXScript, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
