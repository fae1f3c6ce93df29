/*
 * Homing shot: each unpaused frame it aims at the first object tagged Enemy, or failing that the
 * first tagged Boss, and flies 500 units a second along its local up axis. It explodes into its
 * effect and destroys itself on touching an enemy or boss, or after a fixed number of frames. Off
 * screen it is removed without exploding.
 */
using UnityEngine;

public class Shot5Script : MonoBehaviour {

	private float speed;
	public Shot5ExplosionFXScript shot5ExplosionFXScript;
	private int frame;
	
	void Awake () {
		this.speed = 500.0f;
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		//homing : first enemy, else boss
		GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
		GameObject[] bossList = GameObject.FindGameObjectsWithTag ("Boss");
		GameObject target = null;
		if (enemyList.Length > 0) {
			target = enemyList[0];
		} else if (bossList.Length > 0) {
			target = bossList[0];
		}
		if (target != null) {
			float degree = Util.degreeBetweenPosition (transform.position, target.transform.position);
			transform.rotation = Quaternion.Euler (0.0f, 0.0f, (360.0f - degree));
		}
		
		Vector3 direction = new Vector3 (0.0f, 1.0f, 0.0f);
		direction.Normalize ();
		transform.Translate (direction * this.speed * Time.deltaTime);
		
		// Counts unpaused Updates, not seconds: frame is 31 on the 32nd Update, so the shot
		// explodes then whatever the frame rate.
		if (this.frame > 30) {
			this.explosion ();
		}
		this.frame++;
	}
	
	void OnBecameInvisible () {
		Destroy (gameObject);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Boss") {
			this.explosion ();
		}
	}
	
	private void explosion () {
		Instantiate (this.shot5ExplosionFXScript, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
