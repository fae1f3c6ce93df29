/*
 * Moves straight up its local y axis at 500 units per second and destroys itself once no camera
 * renders it.
 */
using System;
using UnityEngine;

public class UpgradeShot8Script : MonoBehaviour {
    private float speed;

    private void Awake() {
        this.speed = 500F;
    }

    private void Update() {
        Vector3 direction = new Vector3(0F, 1F, 0F);
        direction.Normalize();

        this.transform.Translate(direction * this.speed * Time.deltaTime);
    }

    private void OnBecameInvisible() {
        Destroy(this.gameObject);
    }
}
