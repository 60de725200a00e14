using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The look field. While a finger is on it, TouchDist is how far it moved since the last frame;
/// with no finger, zero.
/// </summary>
public class FixedTouchField : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [HideInInspector]
    public Vector2 TouchDist;
    [HideInInspector]
    public Vector2 PointerOld;
    [HideInInspector]
    public bool Pressed;
    // The finger's last position.
    Vector2 pointer;

    void Update()
    {
        if (Pressed)
        {
            TouchDist = pointer - PointerOld;
            PointerOld = pointer;
        }
        else
        {
            TouchDist = Vector2.zero;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Pressed = true;
        pointer = eventData.position;
        PointerOld = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        pointer = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Pressed = false;
    }
}
