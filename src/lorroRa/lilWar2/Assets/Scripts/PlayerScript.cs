/*
 * Drives the player ship: it moves from joystick input kept inside the screen, fires every weapon
 * type on timers keyed to its own frame counter, runs the beam and bomb buttons, and applies
 * incoming damage to the shared armor in GameManagerScript. Each weapon reads its upgrade level
 * from the user data, and booster forces level 9. Start uses the same levels to size armor and
 * energy and to spawn helper drones. Because frame only advances on unpaused frames, fire timing
 * and the hit blink stop while paused. Enemy shots and contact call damageProcess, which ends the
 * run when armor reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	
	private float speed;
	/// <summary>
	/// Counts unpaused Update calls from 0. Every fire timer tests frame modulo its rate, so on
	/// frame 0 all enabled weapons fire at once.
	/// </summary>
	private int frame;
	private LineRenderer lineRenderer;
	public JoystickScript joystickScript;
	public Shot1Script shot1Script;
	public Shot2Script shot2Script;
	public Shot3Script shot3Script;
	public Shot4Script shot4Script;
	public Shot5Script shot5Script;
	public Shot6Script shot6Script;
	public Shot7Script shot7Script;
	public Shot7SubScript shot7SubScript;
	public PlayerSubScript playerSubScript;
	public CooperationScript cooperationScript;
	public GameObject explosionFX;
	public GameObject hitFX;
	public GameObject bombFX;
	public SpriteRenderer playerHit;
	
	void Start () {
		speed = 400.0f;
		
		//beam
		this.lineRenderer = this.GetComponent <LineRenderer> ();
		this.lineRenderer.startColor = new Color (0.6f, 0.8f, 0.8f, 1.0f);
		this.lineRenderer.endColor = new Color (0.6f, 0.4f, 0.8f, 1.0f);
		// A width of 100 matches the 50-radius circle cast in beamProcess, so the drawn beam and
		// its hit area are the same size.
		this.lineRenderer.startWidth = 100.0f;
		this.lineRenderer.endWidth = 100.0f;
		this.lineRenderer.sortingLayerName = "Particle";
		this.lineRenderer.numCapVertices = 25;
		this.lineRenderer.positionCount = 2;
		
		//stamina
		int shot9Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot9Level = 9;
		} else {
			shot9Level = MissionManagerScript.instance.user.shot9Level;
		}
		// Armor and energy range from 75 at level 0 to 300 at level 9, and both start full.
		GameManagerScript.instance.armorFull = 75 + (shot9Level * 25);
		GameManagerScript.instance.energyFull = 75 + (shot9Level * 25);
		GameManagerScript.instance.armor = GameManagerScript.instance.armorFull;
		GameManagerScript.instance.energy = GameManagerScript.instance.energyFull;
		
		//sub
		int shot8Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot8Level = 9;
		} else {
			shot8Level = MissionManagerScript.instance.user.shot8Level;
		}
		
		// Level 1 or 2 spawns one drone, 3 or 4 spawns two, and 5 and up spawns three.
		// PlayerSubScript gives each drone a different follow distance as it spawns.
		if (shot8Level > 0) {
			if (shot8Level < 3) {
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
			} else if (shot8Level < 5) {
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
			} else {
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
				Instantiate (playerSubScript, transform.position, Quaternion.identity);
			}
		}
		
		//cooperation
		if (MissionManagerScript.instance.gameMode == 2) {
			Instantiate (cooperationScript, transform.position, Quaternion.identity);
		}
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		//move
		Vector3 delta = Vector3.zero;
		delta.x = joystickScript.horizontal ();
		delta.y = joystickScript.vertical ();
		Vector3 movement = delta * speed * Time.deltaTime;
		Vector3 newPosition = movement + transform.position;
		// The proposed position is tested in screen space. Any axis that would leave the screen is
		// zeroed, so the ship can still slide along an edge.
		Vector3 v = Camera.main.WorldToScreenPoint (newPosition);
		if (v.x < 0.0f || v.x > Screen.width) {
			movement.x = 0.0f;
		}
		if (v.y < 0.0f || v.y > Screen.height) {
			movement.y = 0.0f;
		}
		transform.Translate (movement);
		
		//hit fx
		if (this.frame < 300) {
			float wave = Mathf.Abs (Mathf.Sin(this.frame * 5.0f * Mathf.Deg2Rad));
			this.playerHit.color = new Color (1.0f, 1.0f, 1.0f, wave * 168.0f / 255.0f);
		} else {
			this.playerHit.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		}
		
		shot1Process ();
		shot2Process ();
		// shot3 and shot5 yield between volleys, so they run as coroutines started by name. A new
		// one starts every frame, but it only fires on its frame multiple.
		StartCoroutine ("shot3Process");
		shot4Process ();
		StartCoroutine ("shot5Process");
		shot6Process ();
		shot7Process ();
		beamProcess ();
		bombProcess ();
		
		// The shot sound plays every 20 frames, starting at frame 0.
		if (frame % 20 == 0) {
			SoundManagerScript.instance.playShot ();
		}
		this.frame++;
	}
	
	/// <summary>
	/// Touching an enemy or boss deals 5 silent damage on every physics step that the overlap
	/// lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			BaseEnemyScript enemy = other.gameObject.GetComponent <BaseEnemyScript> ();
			enemy.damageProcess (5.0f, true);
		} else if (other.gameObject.tag == "Boss") {
			BaseBossScript boss = other.gameObject.GetComponent <BaseBossScript> ();
			boss.damageProcess (5.0f, true);
		}
	}
	
	private void shot1Process () {
		//shot1 0~9, 0 is no shot
		int shot1Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot1Level = 9;
		} else {
			shot1Level = MissionManagerScript.instance.user.shot1Level;
		}
		
		//shot1 rate
		int fireRate = 10;
		// Level 1 or 2 fires every 10 frames, 3 or 4 every 5, and 5 to 9 every 3. Level 0 never
		// fires because of the level check below. Example: level 4 fires on frames 0, 5 and 10.
		if (shot1Level < 3) {
			fireRate = 10;
		} else if (shot1Level < 5) {
			fireRate = 5;
		} else {
			fireRate = 3;
		}
		if (shot1Level > 0 && frame % fireRate == 0) {
			Instantiate (shot1Script, transform.position, Quaternion.identity);
		}
	}
	
	private void shot2Process () {
		//shot2 0~9, 0 is no shot
		int shot2Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot2Level = 9;
		} else {
			shot2Level = MissionManagerScript.instance.user.shot2Level;
		}
		
		//shot2 rate
		int fireRate = 10;
		if (shot2Level < 3) {
			fireRate = 10;
		} else if (shot2Level < 5) {
			fireRate = 5;
		} else {
			fireRate = 3;
		}
		if (shot2Level > 0 && frame % fireRate == 0) {
			float degree = 0.0f;
			// Aims at the first Enemy found, or else the first Boss. With neither, degree stays 0
			// and the shot keeps its default heading.
			GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
			GameObject[] bossList = GameObject.FindGameObjectsWithTag ("Boss");
			if (enemyList.Length > 0) {
				BaseEnemyScript enemy = enemyList[0].GetComponent <BaseEnemyScript> ();
				degree = Util.degreeBetweenPosition (transform.position, enemy.transform.position);
			} else if (bossList.Length > 0) {
				BaseBossScript boss = bossList[0].GetComponent <BaseBossScript> ();
				degree = Util.degreeBetweenPosition (transform.position, boss.transform.position);
			}
			Shot2Script shot = Instantiate (shot2Script, transform.position, Quaternion.identity);
			// Shot2Script moves along its local up axis, so this rotation sets its flight
			// direction.
			shot.transform.rotation = Quaternion.Euler (0.0f, 0.0f, (360.0f - degree));
		}
	}
	
	IEnumerator shot3Process () {
		//shot3 0~9, 0 is no shot
		int shot3Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot3Level = 9;
		} else {
			shot3Level = MissionManagerScript.instance.user.shot3Level;
		}
		
		//shot3 rate
		int fireRate = 60;
		// Every 60 frames this sends pairs: one pair below level 3, two pairs 0.25 s apart at 3 or
		// 4, and three pairs at 5 and up. Shot3Script cycles its sideways type over 2, 4 or 6
		// values at the same thresholds, so the two shots of each pair spread to opposite sides.
		if (shot3Level > 0 && frame % fireRate == 0) {
			if (shot3Level < 3) {
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
			} else if (shot3Level < 5) {
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.25f);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
			} else {
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.25f);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.25f);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
				Instantiate (shot3Script, transform.position, Quaternion.identity);
			}
		}
	}
	
	private void shot4Process () {
		//shot4 0~9, 0 is no shot
		int shot4Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot4Level = 9;
		} else {
			shot4Level = MissionManagerScript.instance.user.shot4Level;
		}
		
		//shot4 rate
		int fireRate = 120;
		// Every 120 frames this spawns one shot4 below level 3, two at 3 or 4, and three at 5 and
		// up.
		if (shot4Level > 0 && frame % fireRate == 0) {
			if (shot4Level < 3) {
				Instantiate (shot4Script, transform.position, Quaternion.identity);
			} else if (shot4Level < 5) {
				Instantiate (shot4Script, transform.position, Quaternion.identity);
				Instantiate (shot4Script, transform.position, Quaternion.identity);
			} else {
				Instantiate (shot4Script, transform.position, Quaternion.identity);
				Instantiate (shot4Script, transform.position, Quaternion.identity);
				Instantiate (shot4Script, transform.position, Quaternion.identity);
			}
		}
	}
	
	IEnumerator shot5Process () {
		//shot5 0~9, 0 is no shot
		int shot5Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot5Level = 9;
		} else {
			shot5Level = MissionManagerScript.instance.user.shot5Level;
		}
		
		//shot5 rate
		int fireRate = 120;
		// The count is capped at 5, so levels 5 to 9 all send five shots, one every 0.25 s, every
		// 120 frames.
		if (shot5Level > 5) {
			shot5Level = 5;
		}
		
		if (shot5Level > 0 && frame % fireRate == 0) {
			for (int i=0 ; i<shot5Level ; i++) {
				Instantiate (shot5Script, transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.25f);
			}
		}
	}
	
	private void shot6Process () {
		//shot6 0~9, 0 is no shot
		int shot6Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot6Level = 9;
		} else {
			shot6Level = MissionManagerScript.instance.user.shot6Level;
		}
		
		//shot6 rate
		int fireRate = 180;
		// Fires every 180 frames below level 3, every 90 at 3 or 4, and every 54 at 5 and up.
		if (shot6Level < 3) {
			fireRate = 180;
		} else if (shot6Level < 5) {
			fireRate = 90;
		} else {
			fireRate = 54;
		}
		if (shot6Level > 0 && frame % fireRate == 0) {
			Instantiate (shot6Script, transform.position, Quaternion.identity);
		}
	}
	
	private void shot7Process () {
		//shot7 0~9, 0 is no shot
		int shot7Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot7Level = 9;
		} else {
			shot7Level = MissionManagerScript.instance.user.shot7Level;
		}
		
		//shot7 rate
		int fireRate = 10;
		if (shot7Level < 3) {
			fireRate = 10;
		} else if (shot7Level < 5) {
			fireRate = 5;
		} else {
			fireRate = 3;
		}
		// Uses the same rates as shot1; each firing spawns a shot7 and a Shot7Sub together.
		if (shot7Level > 0 && frame % fireRate == 0) {
			Instantiate (shot7Script, transform.position, Quaternion.identity);
			Instantiate (shot7SubScript, transform.position, Quaternion.identity);
		}
	}
	
	private void beamProcess () {
		//shot10 0~9, 0 is no shot
		int shot10Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot10Level = 9;
		} else {
			shot10Level = MissionManagerScript.instance.user.shot10Level;
		}
		// This is damage per frame of contact: 5 per level, so 45 at level 9 and 0 at level 0,
		// even though the beam is still drawn.
		int beamDamage = shot10Level * 5;
		
		if (GameManagerScript.instance.isBeamButtonClicked == true) {
			//beam fx
			this.lineRenderer.enabled = true;
			// While the button is held, the beam grows 20 units per frame, starting 50 units above
			// the ship. Example: beamFrame 10 gives a line from y+50 to y+250. beamFrame is shared
			// state and is not reset here.
			float height = 20.0f * GameManagerScript.instance.beamFrame;
			Vector3 firstPosition = transform.position + new Vector3 (0.0f, 50.0f, 0.0f);
			Vector3 secondPosition = transform.position + new Vector3 (0.0f, 50.0f + height, 0.0f);
			this.lineRenderer.SetPosition (0, firstPosition);
			this.lineRenderer.SetPosition (1, secondPosition);
			GameManagerScript.instance.beamFrame++;
		
		   	//beam process
			RaycastHit2D[] hitList = Physics2D.CircleCastAll (firstPosition, 50.0f, Vector3.up, height);
			foreach (RaycastHit2D hit in hitList) {
				if (hit && hit.collider != null) {
					if (hit.collider.gameObject.tag == "Enemy") {
						BaseEnemyScript enemy = hit.collider.gameObject.GetComponent <BaseEnemyScript> ();
						enemy.damageProcess (beamDamage, true);
					} else if (hit.collider.gameObject.tag == "Boss") {
						BaseBossScript boss = hit.collider.gameObject.GetComponent <BaseBossScript> ();
						boss.damageProcess (beamDamage, true);
					}
		        }
			}
		} else {
			//beam fx
			this.lineRenderer.enabled = false;
		}
	}
	
	private void bombProcess () {
		//shot10 0~9, 0 is no shot
		int shot10Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot10Level = 9;
		} else {
			shot10Level = MissionManagerScript.instance.user.shot10Level;
		}
		// Bomb damage is 10 per level, so 90 at level 9.
		int bombDamage = shot10Level * 10;
		
		if (GameManagerScript.instance.isBombButtonClicked == true) {
			// The bomb clears every EnemyShot-tagged object and hits every Enemy and Boss once. It
			// then clears the flag, so one press triggers one bomb.
			GameObject[] enemyShotList = GameObject.FindGameObjectsWithTag ("EnemyShot");
			for (int i=0 ; i<enemyShotList.Length ; i++) {
				Destroy (enemyShotList[i]);
			}
			GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
			for (int i=0 ; i<enemyList.Length ; i++) {
				BaseEnemyScript enemy = enemyList[i].GetComponent <BaseEnemyScript> ();
				enemy.damageProcess (bombDamage, true);
			}
			GameObject[] bossList = GameObject.FindGameObjectsWithTag ("Boss");
			for (int i=0 ; i<bossList.Length ; i++) {
				BaseBossScript boss = bossList[i].GetComponent <BaseBossScript> ();
				boss.damageProcess (bombDamage, true);
			}
			Instantiate (bombFX, transform.position, Quaternion.identity);
			GameManagerScript.instance.isBombButtonClicked = false;
		}
	}
	
	public void damageProcess (float damage, bool isSilence) {
		// Mode 4 multiplies incoming damage by ten.
		if (MissionManagerScript.instance.gameMode == 4) {
			damage *= 10.0f;
		}
		
		GameManagerScript.instance.armor -= damage;
		GameManagerScript.instance.shakeCamera ();
		
		// Armor is clamped to 0 before the ship is destroyed. Rank mode 9 flags a rank submission
		// instead of game over.
		if (GameManagerScript.instance.armor <= 0.0f) {
			GameManagerScript.instance.armor = 0.0f;
			SoundManagerScript.instance.playExplosion ();
			Instantiate (explosionFX, transform.position, Quaternion.identity);
			if (MissionManagerScript.instance.gameMode != 9) {
				GameManagerScript.instance.isGameOver = true;
			} else {
				GameManagerScript.instance.isRankSubmit = true;
			}
			Destroy (gameObject);
		} else {
			// isSilence skips only the hit sound and effect; the camera shake above still happens.
			if (isSilence == false) {
				SoundManagerScript.instance.playHit ();
				Instantiate (hitFX, transform.position, Quaternion.identity);
			}
		}
	}
}
