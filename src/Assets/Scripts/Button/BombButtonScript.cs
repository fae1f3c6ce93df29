/*
 * Pointer handler for the bomb button: a press spends 50 energy, raises the shared bomb flag and
 * plays a sound, and a release lowers the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BombButtonScript : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    //押した時
    public void OnPointerDown(PointerEventData ped)
    {
        // Needs at least 50 energy, so 60 leaves 10 after the bomb, while 49 does nothing.
        if (GameManagerScript.instance.energy >= 50)
        {
            GameManagerScript.instance.energy -= 50;
            GameManagerScript.instance.isBombButtonClicked = true;
            SoundManagerScript.instance.playBomb();
        }
    }

    //離した時
    public void OnPointerUp(PointerEventData ped)
    {
        GameManagerScript.instance.isBombButtonClicked = false;
    }
}
