/*
 * Forwards UI pointer down and up events to this GameObject as onPointerDown and onPointerUp
 * messages.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Click : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        this.gameObject.SendMessage("onPointerDown");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.gameObject.SendMessage("onPointerUp");
    }
}
