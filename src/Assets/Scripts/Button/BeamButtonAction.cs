/*
 * Pointer handler for the beam button: a press with energy left restarts the shared beam frame
 * counter, raises the beam flag and plays a sound, and a release lowers the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BeamButtonAction : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    //押した時
    public void OnPointerDown(PointerEventData ped)
    {
        // With zero or negative energy a press does nothing, but the release still clears the
        // flag.
        if (GameManagerScript.instance.energy > 0)
        {
            GameManagerScript.instance.beamFrame = 0;
            GameManagerScript.instance.isBeamButtonClicked = true;
            SoundManagerScript.instance.playBeam();
        }
    }

    //離した時
    public void OnPointerUp(PointerEventData ped)
    {
        GameManagerScript.instance.isBeamButtonClicked = false;
    }
}
