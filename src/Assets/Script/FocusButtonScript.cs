using UnityEngine;
using UnityEngine.EventSystems;

public class FocusButtonScript : MonoBehaviour,
    IPointerUpHandler, IPointerDownHandler
{
    // 버튼을 누를 때 에너지가 남아있으면 FOCUS 활성화
    public void OnPointerDown (PointerEventData ped) {
        // Energy is checked only when the button is pressed. Holding the button does not recheck
        // it here.
        if (GameManagerScript.instance.energy > 0) {
            GameManagerScript.instance.isFocusButtonClicked = true;

            SoundManagerScript.instance.playFocus();
        }
    }

    // 버튼을 뗄 때 FOCUS 해제
    public void OnPointerUp (PointerEventData ped) {
        // Release always clears focus, even when the press was refused.
        GameManagerScript.instance.isFocusButtonClicked = false;
    }
}
