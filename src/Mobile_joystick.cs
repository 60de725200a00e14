using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base for the on-screen sticks. Its handlers do nothing and are overridden, and the subclasses
/// keep inputVector inside the unit circle.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    [Header("Components")]
    public RectTransform background;
    public RectTransform handle;

    /// <summary>
    /// handleLimit (0 to 2) only scales how far the handle is drawn. It never changes inputVector.
    /// </summary>
    [Header("Options")]
    [Range(0, 2)]
    public float handleLimit = 1;

    /// <summary>
    /// Hidden in the Inspector because the pointer handlers write it at run time.
    /// </summary>
    [HideInInspector] public Vector2 inputVector = Vector2.zero;

    // Реализовать компонент, обработчик будет отслеживать события при взаимодействии с компонентом.

    public virtual void OnDrag(PointerEventData eventData)
    {

    }

    // Реализовать компонент, обработчик будет отслеживать события при взаимодействии с компонентом.

    public virtual void OnPointerDown(PointerEventData eventData)
    {

    }

    // Реализовать компонент, обработчик будет отслеживать события при взаимодействии с компонентом.

    public virtual void OnPointerUp(PointerEventData eventData)
    {

    }

    // Получить горизонтальный вектор в компоненте.

    public float Horizontal
    {
        // Always between -1 and 1, and 0 while no finger is down.
        get
        {
            return inputVector.x;
        }
    }

    // Получить вертикальный вектор в компоненте.

    public float Vertical
    {
        get
        {
            return inputVector.y;
        }
    }
}

/// <summary>
/// The center is taken once in Start, so the background must not move afterwards. The radius is
/// half of sizeDelta.x. With a width of 200 the radius is 100, so a finger 50 px right gives (0.5,
/// 0) and 150 px right gives (1, 0). Screen pixels are compared with canvas units, so these match
/// only at a canvas scale of 1.
/// </summary>
public class FixedJoystick : Joystick
{
    [Header("Fixed Joystick")]

    // Центральная точка джойстика в экранных координатах.

    Vector2 joystickPosition = Vector2.zero;

    // Стандартная камера игры.

    Camera cam = new Camera();

    // Метод начала кадра.

    void Start()
    {
        // Получить положение джойстика в экранных координатах.

        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
    }

    // Обработчик передвижения стика.

    public override void OnDrag(PointerEventData eventData)
    {
        // Получить дистанцию от центра джойстика до стика.

        Vector2 direction = eventData.position - joystickPosition;

        // Получить коэффициент соотношения размера джойстика от центра до максимального положения для вывода значений в пределы единицы.

        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);

        // Установить позицию стика в координатах.

        handle.anchoredPosition = inputVector * background.sizeDelta.x / 2f * handleLimit;
    }

    // Обработчик нажатия на джойстик.

    public override void OnPointerDown(PointerEventData eventData)
    {
        // Сразу обработать положение пальца.

        OnDrag(eventData);
    }

    // Обработчик убирания пальца со стика.

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Установить вектора нулю.

        inputVector = Vector2.zero;

        // Установить позицию стика 0.

        handle.anchoredPosition = Vector2.zero;
    }
}

public class FloatingJoystick : Joystick
{
    // Центральная точка джойстика.

    Vector2 joystickCenter = Vector2.zero;

    // Метод начала кадра.

    void Start()
    {
        // Спрятать джойстик до нажатия.

        background.gameObject.SetActive (false);
    }

    // Обработчик передвижения стика.

    public override void OnDrag(PointerEventData eventData)
    {
        // Получить дистанцию от центра джойстика до стика.

        Vector2 direction = eventData.position - joystickCenter;

        // Получить коэффициент соотношения размера джойстика от центра до максимального положения для вывода значений в пределы единицы.

        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);

        // Установить позицию стика в координатах.

        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    // Обработчик нажатия на джойстик.

    public override void OnPointerDown(PointerEventData eventData)
    {
        // The handle is centered and the touch stored as the center before any drag, so the first
        // OnDrag measures from the touch point. Setting position from screen coordinates matches
        // only on a screen-space overlay canvas.
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = eventData.position;
    }

    // Обработчик убирания пальца со стика.

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        // Zeroing the input stops movement. The handle is recentered on the next press rather than
        // here.
        inputVector = Vector2.zero;
    }
}
