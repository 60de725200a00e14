using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Поле обзора. Пока палец на поле, TouchDist - сколько он прошёл с прошлого кадра; без пальца
/// ноль.
/// </summary>
public class FixedTouchField : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [HideInInspector]
    public Vector2 TouchDist;
    [HideInInspector]
    public Vector2 PointerOld;
    [HideInInspector]
    public bool Pressed;
    // Последнее положение пальца.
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
