using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Forwards on-screen joystick and touch-drag input to the standard-assets rigidbody FPS controller
/// every frame.
/// </summary>
public class Controller : MonoBehaviour
{
    public FixedJoystick MoveJoystick;
    public FixedTouchField TouchField;

    public GameObject monster;

    public bool test;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RigidbodyFirstPersonController fpsMove = GetComponent<RigidbodyFirstPersonController>();
        // With test set, the joystick is ignored so other input can drive movement; touch look
        // still applies.
        if(!test)
        {    
            fpsMove.RunAxis = MoveJoystick.inputVector;
        }    
        fpsMove.mouseLook.LookAxis = TouchField.TouchDist;
    }
}
