/*
 * Turns the left and right touch buttons or the Horizontal axis into a steering value. The value
 * ramps toward -1, 0 or 1 at speedTimer units per second. CurrentInput places that value on the z
 * axis.
 */
using UnityEngine;


public class InputManager : MonoBehaviour
{
    public TouchButton leftButton;
    public TouchButton rightButton;

    public float speedTimer = 1f;

    public Vector3 CurrentInput =>  new Vector3(0, 0, HorizontalInput);

    public float touchTimer;
    public float HorizontalInput
    {
        get
        {
            // Left wins when both sides are pressed, and the raw axis counts only at exactly -1 or
            // 1.
            float dir = 0;
            //touch or keyboard input
            if(leftButton.CurrentState == ButtonState.PressedDown || leftButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == -1)
            { 
                dir = -1;
            }
            else if(rightButton.CurrentState == ButtonState.PressedDown || rightButton.CurrentState == ButtonState.Held || Input.GetAxisRaw("Horizontal") == 1)
            {
                dir = 1;
            }

            // Each read of the property steps touchTimer again, so reading it twice in one frame
            // doubles the ramp.
            touchTimer = Mathf.MoveTowards(touchTimer, dir, speedTimer * Time.deltaTime);

            return touchTimer; //for float only test
        }    
    }

    public enum ButtonState
    {
        None, PressedDown, Released, Held
    }
}
