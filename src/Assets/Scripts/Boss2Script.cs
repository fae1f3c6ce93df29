/*
 * Drives a boss that drops in from the top for its first 30 frames, then sweeps left and right at
 * a quarter of its speed while three coroutine bursts fire shots. Its armor is written into the
 * shared GameManagerScript boss values, which Update reads every frame to switch on fever mode
 * below half armor. Fever shortens the firing intervals and pulses the sprite color. Firing is
 * timed in Update frames, while movement scales with Time.deltaTime.
 */
using UnityEngine;
using System.Collections;

public class Boss2Script : BaseBossScript {

	private const int BASE_ARMOR = 1000;
	private float initSpeed;
	private float currentSpeed;
	private int frame;
	private int level;
	private GameObject player;
	public EnemyShot1Script enemyShot1Script;
	private int movingType;
	private bool isFever;
	
	public override void Awake() {
		base.Awake();
		player = GameObject.FindGameObjectWithTag("Player");
		level = MissionManagerScript.instance.selectedStage;
		// Armor grows linearly with the selected stage: stage 1 gives 1000 × 1.0 = 1000, stage 3
		// gives 1000 × 2.0 = 2000.
		GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
		GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;
		// Base speed is drawn once in 100–300. Update rebuilds currentSpeed from it every frame,
		// so the focus slow rate never compounds.
		initSpeed = 100.0f + Random.Range(0.0f, 200.0f);
		currentSpeed = initSpeed;
		transform.rotation = Quaternion.Euler(0, 0, 0);
		movingType = 0;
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

		if(frame < 30) {

			Vector3 v = new Vector3(0, -1, 0);
			v.Normalize();
			transform.Translate(v * currentSpeed * Time.deltaTime);
			// This is rerolled on every entry frame. Integer Random.Range excludes its upper
			// bound, so the sweep starts right (1) or left (2) at random.
			movingType = Random.Range(1, 3);

		} else {

			Vector3 v = new Vector3();
			if(movingType == 1) {
				v = new Vector3(1, 0, 0);
			} else {
				v = new Vector3(-1, 0, 0);
			}

			v.Normalize();
			transform.Translate(v * currentSpeed * Time.deltaTime * 0.25f);
			// This is the top-right screen corner in world units. Its negated x serves as the left
			// bound, so the bounds are symmetric about x = 0.
			Vector3 maxCoord = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
			if(transform.position.x > maxCoord.x) {
				movingType = 2;
			}
			if(transform.position.x < -maxCoord.x) {
				movingType = 1;
			}
			// The coroutines are started every frame after entry. Each one checks frame against
			// its rate before its first yield and ends at once unless it matches, so bursts begin
			// only on multiples of the rate.
			if(this.multiExplosionNumber == 0) {
				StartCoroutine("shotProcess1st");
				StartCoroutine("shotProcess2nd");
				StartCoroutine("shotProcess3rd");
			}
		}

		//Fever Mode
		if(GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2.0f) {
			// The absolute sine of frame × 5 degrees repeats every 36 frames. Green and blue fade
			// between 0 and 1, so the sprite pulses red to white. isFever is never cleared.
			float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5.0f));
			spriteRenderer.color = new Color(1, colorParam, colorParam, 1.0f);

			this.isFever = true;
		}

		frame++;
	}
	
	/// <summary>
	/// This runs on each physics step of an overlap, so the contact damage of 5 repeats while
	/// touching. Each tag is tested on its own.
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
	
	private IEnumerator shotProcess1st() {

		int fireRate = 0;
		if(this.isFever == true) {
			fireRate = 90;
		} else {
			fireRate = 120;
		}

		// Without fever, bursts start at frames 120, 240, 360 and so on. In fever they start at
		// 90, 180 and so on.
		if(frame % fireRate == 0) {
			for(int i=0; i<12; i++) {
				// This is checked per shot, and the player's transform is read anew each time, so
				// later shots use the player's current position.
				if(this.player != null) {
					Vector3 createPosition = new Vector3(transform.position.x + 100, transform.position.y, transform.position.z);
					Transform targetTransform = this.player.transform;
					EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, createPosition, Quaternion.identity);
					// The angle is taken from the boss centre rather than the offset spawn point,
					// so both side streams share one heading.
					float degree = Util.degreeBetweenPosition(transform.position, targetTransform.position);
					enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
					enemyShot1.initSpeed = 300;
				}
				// Twelve shots 0.15 s apart spread each burst over about 1.65 s.
				yield return new WaitForSeconds(0.15f);
			}
		}
	}
	
	private IEnumerator shotProcess2nd() {
		
		int fireRate = 0;
		if(this.isFever == true) {
			fireRate = 90;
		} else {
			fireRate = 120;
		}

		if(frame % fireRate == 0) {
			for(int i=0; i<12; i++) {
				if(this.player != null) {
					Vector3 createPosition = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z);
					Transform targetTransform = this.player.transform;
					EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, createPosition, Quaternion.identity);
					float degree = Util.degreeBetweenPosition(transform.position, targetTransform.position);
					enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
					enemyShot1.initSpeed = 300;
				}
				yield return new WaitForSeconds(0.15f);
			}
		}
	}
	
	private IEnumerator shotProcess3rd() {
		
		int fireRate = 0;
		if(this.isFever == true) {
			fireRate = 120;
		} else {
			fireRate = 240;
		}

		// On frames divisible by every active rate, such as frame 240 without fever, all three
		// bursts start together.
		if(frame % fireRate == 0) {
			for(int i=0; i<3; i++) {
				if(this.player != null) {
					Transform targetTransform = this.player.transform;
					EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
					float degree = Util.degreeBetweenPosition(transform.position, targetTransform.position);
					enemyShot1.transform.rotation = Quaternion.Euler(0, 0, 360 - degree);
					enemyShot1.initSpeed = 600;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
