/*
 * Rises at 500 units per second and, after 30 frames, replaces itself with a
 * Shot5ExplosionFXScript effect. It is also destroyed if it leaves every camera's view first.
 */
using System;
using UnityEngine;

public class UpgradeShot5Script : MonoBehaviour {
    private float speed;
    public Shot5ExplosionFXScript shot5ExplosionFXScript;

    private int frame;

    private void Awake() {
        this.speed = 500F;
    }

    private void Update() {
        Vector3 direction = new Vector3(0F, 1F, 0F);
        direction.Normalize();

        this.transform.Translate(direction * this.speed * Time.deltaTime);

        if (this.frame > 30) {
            Instantiate(this.shot5ExplosionFXScript, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

        this.frame++;
    }

    private void OnBecameInvisible() {
        Destroy(this.gameObject);
    }
}
