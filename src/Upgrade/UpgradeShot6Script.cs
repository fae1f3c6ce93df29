/*
 * Starts moving down its local y axis at 250 units per second and gains 10 per frame, reversing at
 * frame 25. After frame 85 it spawns an explosion effect and destroys itself.
 */
using System;
using UnityEngine;

public class UpgradeShot6Script : MonoBehaviour {
    private float speed;
    public Shot6ExplosionFXScript shot6ExplosionFXScript;

    private int frame;

    private void Awake() {
        this.speed = -250F;
    }

    private void Update() {
        float speed = this.speed + 10F * this.frame;

        Vector3 direction = new Vector3(0F, 1F, 0F);
        direction.Normalize();

        this.transform.Translate(direction * speed * Time.deltaTime);

        if (this.frame > 85) {
            Instantiate(this.shot6ExplosionFXScript, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

        this.frame++;
    }

    private void OnBecameInvisible() {
        Destroy(this.gameObject);
    }
}
