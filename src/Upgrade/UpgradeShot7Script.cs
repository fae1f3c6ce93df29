/*
 * Flies up its own y axis at 500 units per second. The static degree counter turns each new shot
 * 10 degrees further than the previous one, so successive shots sweep around in a circle.
 */
using System;
using UnityEngine;

public class UpgradeShot7Script : MonoBehaviour {
    private float speed;
    private static int degree;

    private void Awake() {
        this.speed = 500F;

        this.transform.rotation = Quaternion.Euler(0F, 0F, UpgradeShot7Script.degree);
        UpgradeShot7Script.degree += 10;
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
