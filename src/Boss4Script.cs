/*
 * Drives a boss that drops in for 30 frames, then stays still and spawns enemy units at random
 * headings on a frame count. It overrides damage handling so that hits, at most once per frame,
 * also release a volley of thorn shots in random directions. Once the shared boss armor falls
 * below half, fever doubles both the spawn rate and the thorn count.
 */
using UnityEngine;

public class Boss4Script : BaseBossScript {

	private const int BASE_ARMOR = 1500;
	private float initSpeed;
	private float currentSpeed;
	private int frame;
	private int level;
	public EnemyShot1Script enemyShot1Script;
    public Enemy1Script enemy1Script;
    public Enemy2Script enemy2Script;
	private bool isFever;
	private int thornFrame;

	public override void Awake() {
		base.Awake();
		level = MissionManagerScript.instance.selectedStage;
		// Stage 1 gives 1500 armor; stage 3 gives 3000.
		GameManagerScript.instance.bossFull = BASE_ARMOR * (0.5f * level + 0.5f);
		GameManagerScript.instance.boss = GameManagerScript.instance.bossFull;
		initSpeed = 100.0f + Random.Range(0.0f, 200.0f);
		currentSpeed = initSpeed;
		transform.rotation = Quaternion.Euler(0, 0, 0);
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

		} else {

			// After entry the boss no longer moves. Only spawning runs, and only while
			// multiExplosionNumber is zero.
			if(this.multiExplosionNumber == 0) {
				this.shotProcess1st();
			}
		}

		//Fever Mode
		if(GameManagerScript.instance.boss < GameManagerScript.instance.bossFull / 2.0f) {
			float colorParam = Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * frame * 5.0f));
			spriteRenderer.color = new Color(1, colorParam, colorParam, 1.0f);
			
			this.isFever = true;
		}
		
		frame++;
	}

	/// <summary>
	/// This fires every physics step while overlapping, so the 5-point contact damage repeats for
	/// the length of contact.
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
			fireRate = 15;
		} else {
			fireRate = 30;
		}

		if(frame % fireRate == 0) {
            // Integer Random.Range excludes its upper bound, so n is 0–4. One spawn in five is an
            // Enemy2Script; the other four are Enemy1Script.
            int n = Random.Range(0, 5);
            if (n == 0)
            {
                BaseEnemyScript enemy = Instantiate(enemy2Script, transform.position, Quaternion.identity);
                enemy.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            } else {
                BaseEnemyScript enemy = Instantiate(enemy1Script, transform.position, Quaternion.identity);
                enemy.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            }
		}
	}

	private void shotProcess2nd() {

		// Several hits landing in one frame produce only one volley, because thornFrame records
		// the frame of the last volley.
		if(this.thornFrame == frame) {
			return;
		}

		// Fever doubles the volley from three shots to six, each at its own random integer angle
		// from 0 to 359.
		if(this.isFever == true) {
			for(int i=0; i<6; i++) {
				EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
				enemyShot1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
				enemyShot1.initSpeed = 150;
			}
		} else {
			for(int i=0; i<3; i++) {
				EnemyShot1Script enemyShot1 = Instantiate(enemyShot1Script, transform.position, Quaternion.identity);
				enemyShot1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
				enemyShot1.initSpeed = 150;
			}
		}

		this.thornFrame = frame;
	}

	//Original impliment
	public override void damageProcess(float damage, bool isSilence) {
		
		// Hits after the armor reaches zero are ignored, so the death sequence below starts only
		// once.
		if(GameManagerScript.instance.boss <= 0) {
			return;
		}

		//Higeki mode
		if(MissionManagerScript.instance.gameMode == 4) {
			// For example, a 5-point hit becomes 50.
			damage *= 10;
		}
		
		GameManagerScript.instance.boss -= damage;

		// This is called before the death check, so the lethal hit still releases a thorn volley.
		this.shotProcess2nd();

		if(GameManagerScript.instance.boss <= 0) {
			GameManagerScript.instance.boss = 0.0f;
			// multiExplosion repeats every 0.1 s from now on. Disabling the collider stops further
			// trigger contact, and alpha 168/255 (about 0.66) leaves the sprite semi-transparent.
			InvokeRepeating("multiExplosion", 0.0f, 0.1f);
			boxCollider2D.enabled = false;
			spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 168 / 255.0f);
		} else {
			if(isSilence == false) {
				// The effect lands at a random offset of up to 100 units on each axis. Silent hits
				// skip both the sound and the effect.
				Vector3 createPosition = new Vector3(transform.position.x + Random.Range(-100.0f, 100.0f), transform.position.y + Random.Range(-100.0f, 100.0f), 0);
				SoundManagerScript.instance.playHit();
				Instantiate(hitFX, createPosition, Quaternion.identity);
			}
		}
	}
}
