/*
 * Moves a spinning barrier shot up the screen while it sways around its spawn x, takes each new
 * shot's course from a counter shared by all shots, and loses armor to damage until destroyed.
 */
using UnityEngine;

public class Shot4Script : MonoBehaviour {

	private int level;
	private float speed;
	private float armor;
	/// <summary>
	/// type is static, so consecutive shots take turns: it is reduced to the course count for the
	/// level, read, then advanced.
	/// </summary>
	private static int type;
	private int selectedType;
	private float speedSub;
	private float swing;
	private Vector3 origin;
	private int frame;
	
	void Awake () {
		//shot4 0~9, 0 is no shot
		if (MissionManagerScript.instance.isBooster) {
			this.level = 9;
		} else {
			this.level = MissionManagerScript.instance.user.shot4Level;
		}
		
		this.speed = 250.0f;
		switch (this.level) {
		case 1:
			this.armor = 30.0f;
			break;
		case 2:
		case 3:
			this.armor = 60.0f;
			break;
		case 4:
		case 5:
			this.armor = 90.0f;
			break;
		case 6:
			this.armor = 120.0f;
			break;
		case 7:
			this.armor = 150.0f;
			break;
		case 8:
			this.armor = 180.0f;
			break;
		case 9:
			this.armor = 210.0f;
			break;
		}
		
		// Level 5 and up cycles courses 0, 1, 2; levels 3 and 4 cycle 0, 1, which the step below
		// shifts to 1, 2, two swings and no straight shot; below 3 every shot goes straight.
		if (this.level < 3) {
			Shot4Script.type %= 1;
		} else if (this.level < 5) {
			Shot4Script.type %= 2;
		} else {
			Shot4Script.type %= 3;
		}
		this.selectedType = Shot4Script.type;
		Shot4Script.type++;
		
		//0 : straight, 1 : left swing, 2 : right swing
		int course = this.selectedType;
		if (this.level >= 3 && this.level < 5) {
			course++;
		}
		switch (course) {
		case 1:
			this.speedSub = -30.0f;
			this.swing = 90.0f;
			break;
		case 2:
			this.speedSub = 30.0f;
			this.swing = -90.0f;
			break;
		}
		this.origin = transform.position;
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
		
		float rotateSpeed = (this.level < 3) ? 45.0f : 30.0f;
		transform.rotation = Quaternion.Euler (0.0f, 0.0f, this.frame * rotateSpeed);
		// The sway repeats every 36 frames: for course 1 at frame 9, sin 90 is 1, so x = origin.x
		// + 90 - 30 = origin.x + 60.
		float x = this.origin.x + this.swing * Mathf.Sin (Mathf.Deg2Rad * (this.frame * 10.0f)) + this.speedSub;
		transform.position = new Vector3 (x, transform.position.y + (this.speed * Time.deltaTime), 0.0f);
		
		this.frame++;
	}
	
	void OnBecameInvisible () {
		Destroy (gameObject);
	}
	
	//barrier
	public void damageProcess (float damage) {
		this.armor -= damage;
		if (this.armor <= 0.0f) {
			Destroy (gameObject);
		}
	}
}
