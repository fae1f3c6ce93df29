/*
 * Helper drone that trails the player at a distance set by its spawn order and fires shot8 every
 * 10 of its own unpaused frames.
 */
using UnityEngine;

public class PlayerSubScript : MonoBehaviour {

	private int level;
	private int frame;
	/// <summary>
	/// All drones share this counter. Each Awake reduces it modulo the drone count for the shot8
	/// level and takes the result, so consecutive spawns get distinct types even if the counter
	/// holds a leftover value.
	/// </summary>
	public static int type;
	private int selectedType;
	private float speed;
	private GameObject player;
	public Shot8Script shot8Script;

	void Awake () {
		//shot8 0~9, 0 is no shot
		int shot8Level = 0;
		if (MissionManagerScript.instance.isBooster) {
			shot8Level = 9;
		} else {
			shot8Level = MissionManagerScript.instance.user.shot8Level;
		}
		
		this.speed = 200.0f;
		this.player = GameObject.FindGameObjectWithTag ("Player");
		if (shot8Level < 3) {
			PlayerSubScript.type %= 1;
		} else if (shot8Level < 5) {
			PlayerSubScript.type %= 2;
		} else {
			PlayerSubScript.type %= 3;
		}
		this.selectedType = PlayerSubScript.type;
		PlayerSubScript.type++;
	}
	
	void Update () {
		if (GameManagerScript.instance.isPause == true) {
			return;
		}
	
		//move to player position
		if (this.player != null) {
			PlayerScript playerScript = this.player.GetComponent <PlayerScript> ();
			Vector3 targetPosition = playerScript.transform.position;
			float distance = Vector3.Distance (transform.position, targetPosition);
			// Type 0 stays 100 units away, type 1 200 and type 2 300. Within that range the drone
			// holds still; outside it, the drone closes in at 200 units per second.
			if (distance > 100.0f + 100.0f * this.selectedType) {
				transform.position = Vector3.MoveTowards (transform.position, targetPosition, this.speed * Time.deltaTime);
			}
		}
		
		shotProcess ();
		this.frame++;
	}
	
	private void shotProcess () {
		//shot8 rate
		int fireRate = 10;
		if (this.frame % fireRate == 0) {
			Instantiate (shot8Script, transform.position, Quaternion.identity);
		}
	}
}
