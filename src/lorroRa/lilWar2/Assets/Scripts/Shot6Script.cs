/*
 * Shot that first moves backward along its local up axis, slows, then speeds forward. It explodes
 * into its effect on touching an enemy or boss or on its 87th unpaused frame, and is removed
 * without exploding once off screen.
 */
using UnityEngine;

public class Shot6Script : MonoBehaviour {

	private float speed;
	public Shot6ExplosionFXScript shot6ExplosionFXScript;
	private int frame;
	
	void Awake () {
		this.speed = -250.0f;
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		// Speed rises 10 per frame: -250 at frame 0, zero at frame 25, 610 at frame 86 when it
		// explodes.
		float speed = this.speed + 10.0f * this.frame;
		Vector3 direction = new Vector3 (0.0f, 1.0f, 0.0f);
		direction.Normalize ();
		transform.Translate (direction * speed * Time.deltaTime);
		
		if (this.frame > 85) {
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
		Instantiate (this.shot6ExplosionFXScript, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
