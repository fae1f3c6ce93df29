/*
 * Turns presses and drags on a UI image into a stick vector clamped to the unit circle and moves
 * the first child image to match; keyboard axes stand in on any axis the stick leaves at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	private Image joystick;
	private Image joystickBall;

    private Vector2 inputVector;

    void Awake()
	{
		joystick = GetComponent<Image>();
		joystickBall = transform.GetChild(0).GetComponent<Image>();
	}

    public void OnDrag(PointerEventData ped)
    {
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(joystick.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Pointer offset from the pivot as a fraction of the size, doubled. Example: on a
            // 200-wide rect, a pointer at (150,150) gives (1.5,1.5), normalized to (0.71,0.71),
            // which puts the ball at (71,71).
            pos.x = (pos.x / joystick.rectTransform.sizeDelta.x);
            pos.y = (pos.y / joystick.rectTransform.sizeDelta.y);

            inputVector = new Vector2(pos.x * 2, pos.y * 2);
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            joystickBall.rectTransform.anchoredPosition = new Vector2(inputVector.x * (joystick.rectTransform.sizeDelta.x / 2), inputVector.y * (joystick.rectTransform.sizeDelta.y / 2));
        }
    }

    public void OnPointerDown(PointerEventData ped)
    {
        // A touch alone moves the ball, without waiting for a drag.
        OnDrag(ped);
    }

    public void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector2.zero;
        joystickBall.rectTransform.anchoredPosition = Vector2.zero;
    }

    public float horizontal()
    {
        // Each axis falls back separately, so keyboard input is used only where the stick reads
        // exactly 0.
        if (inputVector.x != 0)
        {
            return inputVector.x;
        }

        return Input.GetAxis("Horizontal");
    }

    public float vertical()
    {
        if (inputVector.y != 0)
        {
            return inputVector.y;
        }

        return Input.GetAxis("Vertical");
    }
}
