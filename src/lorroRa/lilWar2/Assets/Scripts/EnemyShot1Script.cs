/*
 * Enemy bullet that picks a damage tier and sprite once when created, then flies along its own
 * local up axis every unpaused frame. When it touches the player, the cooperation ally or a
 * shield, it passes its damage to that object's damageProcess and removes itself. Its speed is
 * recomputed each frame, so holding the focus button slows it by a rate taken from the shot10
 * upgrade.
 */
using UnityEngine;

public class EnemyShot1Script : MonoBehaviour {

	public float initSpeed;
	private float currentSpeed;
	private float damage;
	private int level;
	private SpriteRenderer spriteRenderer;
	
	void Awake () {
		this.spriteRenderer = transform.GetComponent <SpriteRenderer> ();
		// Rank mode 9 scales the bullet with the rank score; every other mode uses the selected
		// stage.
		if (MissionManagerScript.instance.gameMode == 9) {
			this.level = GameManagerScript.instance.rankScore + 1;
		} else {
			this.level = MissionManagerScript.instance.selectedStage;
		}
		this.currentSpeed = this.initSpeed;
		// Random.Range with ints excludes 25, so value is level plus 0 to 24, and each tier is 30
		// wide. Example: level 10 gives 10 to 34, which means 15 damage unless the roll is 20 or
		// more, which gives 30.
		int value = this.level + Random.Range (0, 25);
		if (value < 30) {
			this.damage = 15.0f;
			this.spriteRenderer.sprite = Resources.Load ("Image/EnemyShot1_1", typeof (Sprite)) as Sprite;
		} else if (value < 60) {
			this.damage = 30.0f;
			this.spriteRenderer.sprite = Resources.Load ("Image/EnemyShot1_2", typeof (Sprite)) as Sprite;
		} else if (value < 90) {
			this.damage = 45.0f;
			this.spriteRenderer.sprite = Resources.Load ("Image/EnemyShot1_3", typeof (Sprite)) as Sprite;
		} else if (value < 120) {
			this.damage = 60.0f;
			this.spriteRenderer.sprite = Resources.Load ("Image/EnemyShot1_4", typeof (Sprite)) as Sprite;
		} else {
			this.damage = 75.0f;
			this.spriteRenderer.sprite = Resources.Load ("Image/EnemyShot1_5", typeof (Sprite)) as Sprite;
		}
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		// Speed is rebuilt from initSpeed every frame, so releasing focus restores full speed at
		// once.
		if (GameManagerScript.instance.isFocusButtonClicked == true) {
			this.currentSpeed = this.initSpeed * this.getFocusSlowRate ();
		} else {
			this.currentSpeed = this.initSpeed;
		}
		Vector3 direction = new Vector3 (0.0f, 1.0f, 0.0f);
		direction.Normalize ();
		transform.Translate (direction * this.currentSpeed * Time.deltaTime);
	}
	
	void OnBecameInvisible () {
		Destroy (gameObject);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Player") {
			PlayerScript player = other.gameObject.GetComponent <PlayerScript> ();
			player.damageProcess (this.damage, false);
			Destroy (gameObject);
		}
		if (other.gameObject.tag == "Cooperation") {
			CooperationScript cooperation = other.gameObject.GetComponent <CooperationScript> ();
			cooperation.damageProcess (this.damage, false);
			Destroy (gameObject);
		}
		if (other.gameObject.tag == "Shield") {
			Shot4Script shield = other.gameObject.GetComponent <Shot4Script> ();
			shield.damageProcess (this.damage);
			Destroy (gameObject);
		}
	}
	
	private float getFocusSlowRate () {
		int shot10Level = MissionManagerScript.instance.user.shot10Level;
		if (MissionManagerScript.instance.isBooster) {
			shot10Level = 9;
		}
		// Each level takes 5 percent off: level 0 moves at 0.55 of normal speed, and level 9 (or
		// booster) at 0.10.
		float rate = ((55 - (shot10Level * 5)) * 0.01f);
		return rate;
	}
}
