/*
 * Drives a boss that crosses the screen on slanted vertical paths. It moves along its own up axis.
 * Whenever it passes 1.5 half-heights beyond the top or bottom, it turns toward a random point
 * past the opposite edge and rerolls its speed. It fires five-shot fans on a frame count, and
 * these come twice as often once the shared boss armor falls below half, which also pulses the
 * sprite color.
 */
using UnityEngine;

public class Boss3Script : BaseBossScript {
	
	private const int BASE_ARMOR = 500;
	private float initSpeed;
	private float currentSpeed;
	private int frame;
	private int level;
	private GameObject player;
	public EnemyShot1Script enemyShot1Script;
	private Vector3 targetPosition;
	private bool isUp;
	private Vector3 worldSize;
	private bool isFever;
	
	public override void Awake() {
		base.Awake();
		player = GameObject.FindGameObjectWithTag("Player");
		level = MissionManagerScript.instance.selectedStage;
		// Stage 1 gives 500 armor; stage 2 gives 750.
		GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
		GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;
		initSpeed = 300.0f + Random.Range(0.0f, 600.0f);
		currentSpeed = initSpeed;
		// This is the top-right screen corner in world units. It is used as the half-width and
		// half-height, negated for the opposite edges.
		worldSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
		// The first target sits on the bottom edge itself. Later targets from checkTurn sit 1.5
		// half-heights out.
		targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), -worldSize.y, 0);
		float degree = Util.degreeBetweenPosition(transform.position, targetPosition);
		transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
	}
	
	private void Update() {
		if(GameManagerScript.instance.isPause == true) {
			return;
		}
		if(GameManagerScript.instance.isFocusButtonClicked == true) {
			currentSpeed = initSpeed * this.getFocusSlowRate();
		} else {
			currentSpeed = initSpeed;
		}

		// Translate works in local space by default, so this moves along the heading set by the
		// rotation, not straight up.
		Vector3 v = new Vector3(0, 1, 0);
		v.Normalize();
		transform.Translate(v * currentSpeed * Time.deltaTime);
		checkTurn();
		if(this.multiExplosionNumber == 0) {
			// There is no entry phase, so frame 0 already passes the modulo check and fires a fan
			// at once.
			this.shotProcess1st();
		}

		//Fever Mode
		if(GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2.0f) {
			float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5.0f));
			spriteRenderer.color = new Color(1, colorParam, colorParam, 1.0f);
			
			this.isFever = true;
		}
		
		frame++;
	}

	private void checkTurn() {
		// isUp starts false, matching the downward first target, so the first turn waits for the
		// boss to leave below the screen.
		if(this.isUp == true) {
			if(transform.position.y > worldSize.y * 1.5f) {
				targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), -(worldSize.y * 1.5f), 0);
				float degree = Util.degreeBetweenPosition(transform.position, targetPosition);
				transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
				isUp = false;
				// The new speed falls in 300–900. Update applies the focus slow rate to it from
				// the next frame on.
				initSpeed = 300.0f + Random.Range(0.0f, 600.0f);
				currentSpeed = initSpeed;
			}
		} else {
			if(transform.position.y < -worldSize.y * 1.5f) {
				targetPosition = new Vector3(Random.Range(-worldSize.x, worldSize.x), worldSize.y * 1.5f, 0);
				float degree = Util.degreeBetweenPosition(transform.position, targetPosition);
				transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
				isUp = true;
				initSpeed = 300.0f + Random.Range(0.0f, 600.0f);
				currentSpeed = initSpeed;
			}
		}
	}
	
	/// <summary>
	/// This repeats on every physics step of an overlap, dealing 5 to each matching tag for as long
	/// as contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {
			PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
			playerScript.damageProcess(5.0f, true);
		}
		if(other.gameObject.tag == "Cooperation") {
			CooperationScript cooperationScript = other.gameObject.GetComponent<CooperationScript>();
			cooperationScript.damageProcess(5.0f, true);
		}
		if(other.gameObject.tag == "Shield") {
			Shot4Script shieldScript = other.gameObject.GetComponent<Shot4Script>();
			shieldScript.damageProcess(5.0f);
		}
	}

	private void shotProcess1st() {

		int fireRate = 0;
		if(this.isFever == true) {
			fireRate = 120;
		} else {
			fireRate = 240;
		}

		if(frame % fireRate == 0) {
			for(int i=0; i<5; i++) {
				if(this.player != null) {
					Transform targetTransform = this.player.transform;
					EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
					float degree = Util.degreeBetweenPosition(transform.position, targetTransform.position);
					// Five shots fan around the aim angle with offsets of −20, −10, 0, +10 and +20
					// degrees for i = 0..4, all fired on one frame.
					enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree - 20 + 10 * i);
					enemyShot1.initSpeed = 450;
				}
			} 
		}
	}
}
