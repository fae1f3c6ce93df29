/*
 * On Awake, finds the object named Canvas and starts its ShopUIScript by calling onCreate.
 */
using UnityEngine;

public class ShopLoaderScript : MonoBehaviour {
    private ShopUIScript shopUIScript;

    private void Awake() {
        this.shopUIScript = GameObject.Find("Canvas").GetComponent<ShopUIScript>();
        this.shopUIScript.onCreate();
    }
}
