using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch button: isDown from pointer down to pointer up.
/// </summary>
public class ButttonE : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
}
