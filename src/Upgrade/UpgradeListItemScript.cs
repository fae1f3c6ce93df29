/*
 * Pairs one upgrade row's title, description, level and click event with the row's Button, Text
 * and Slider fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeListItemData {
    public string title;
    public string description;
    public int level;
    public Button.ButtonClickedEvent buttonClickedEvent;
}

public class UpgradeListItemScript : MonoBehaviour {
    public Button root;
    public Text title;
    public Slider level;
    public Text description;
}
