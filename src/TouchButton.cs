/*
 * Turns PressDown and Release calls into a four-state CurrentState for each frame. Update compares
 * the current flag with last frame's copy, and LateUpdate saves that copy after every Update has
 * run.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour
{
    bool pressedDown;
    bool pressedLastFrame;
    public InputManager.ButtonState CurrentState;
    void Start()
    {
        
    }

    void Update()
    {
        if (pressedDown)
        {
            if (pressedLastFrame)
            {
                CurrentState = InputManager.ButtonState.Held; 
            }
            else
            {
                CurrentState = InputManager.ButtonState.PressedDown;  
            }
        }
        else
        {
            if (pressedLastFrame == true)
            {
                CurrentState = InputManager.ButtonState.Released;
            }
            else
            {
                CurrentState = InputManager.ButtonState.None;
            } 
        }
    }

    private void LateUpdate()
    {
        // Saving the flag after Update means PressedDown and Released each last exactly one frame
        // before becoming Held or None.
        pressedLastFrame = pressedDown;
    }
    
    public void PressDown()
    {
        pressedDown = true;
    }

    public void Release()
    {
        pressedDown = false;
    }
}
