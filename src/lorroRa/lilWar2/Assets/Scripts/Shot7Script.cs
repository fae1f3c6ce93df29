/*
 * Tornado shot: on creation it reads its upgrade level (9 under the booster), picks damage from
 * that level and takes the next angle in a turning series. It then flies straight at 500 units a
 * second. On hitting an enemy or boss it passes that damage to the target's damageProcess and
 * destroys itself.
 */
using UnityEngine;

public class Shot7Script : MonoBehaviour {

	private int level;
	private float speed;
	private float damage;
	private static int degree;
	
	void Awake () {
		//shot7 0~9, 0 is no shot
		if (MissionManagerScript.instance.isBooster) {
			this.level = 9;
		} else {
			this.level = MissionManagerScript.instance.user.shot7Level;
		}
		
		this.speed = 500.0f;
		// Levels 2–3 and 4–5 share a damage value; a level outside 1–9, such as 0, matches no case
		// and leaves damage at 0.
		switch (this.level) {
		case 1:
			this.damage = 10.0f;
			break;
		case 2:
		case 3:
			this.damage = 20.0f;
			break;
		case 4:
		case 5:
			this.damage = 30.0f;
			break;
		case 6:
			this.damage = 40.0f;
			break;
		case 7:
			this.damage = 50.0f;
			break;
		case 8:
			this.damage = 60.0f;
			break;
		case 9:
			this.damage = 70.0f;
			break;
		}
		// Awake calls the virtual nextDegree, so an override such as Shot7SubScript's decides the
		// angle.
		transform.rotation = Quaternion.Euler (0.0f, 0.0f, this.nextDegree ());
	}
	
	//tornado : each shot turns 10 degrees more
	protected virtual int nextDegree () {
		// The counter is static, shared by every Shot7Script and never reset here, so successive
		// shots get 0, 10, 20 and so on, and Euler makes every 36 shots come round to the same
		// heading; Shot7SubScript keeps its own counter through its override.
		Shot7Script.degree += 10;
		return Shot7Script.degree - 10;
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		Vector3 direction = new Vector3 (0.0f, 1.0f, 0.0f);
		direction.Normalize ();
		transform.Translate (direction * this.speed * Time.deltaTime);
	}
	
	void OnBecameInvisible () {
		Destroy (gameObject);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Enemy") {
			BaseEnemyScript enemy = other.gameObject.GetComponent <BaseEnemyScript> ();
			enemy.damageProcess (this.damage, false);
			Destroy (gameObject);
		} else if (other.gameObject.tag == "Boss") {
			BaseBossScript boss = other.gameObject.GetComponent <BaseBossScript> ();
			boss.damageProcess (this.damage, false);
			Destroy (gameObject);
		}
	}
}
