/*
 * Defines the pinch gesture kinds and the callbacks a listener receives for touches, drags, long
 * presses and the mouse wheel, each given as a ray.
 */
using UnityEngine;
namespace BE
{
  public enum PinchType
  {
    None = -1,
    Zoom,
    Rotate,
    Up,
    Max
  }

  public interface MobileRTSCamListner
  {
    void OnTouchDown(Ray ray);
    void OnTouchUp(Ray ray);
    void OnTouch(Ray ray);

    void OnDragStart(Ray ray);
    void OnDragEnd(Ray ray);
    void OnDrag(Ray ray);

    void OnLongPress(Ray ray);

    void OnMouseWheel(float fValue);
  }

}
