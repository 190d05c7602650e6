// A stand-in for the engine's Input System, so that the scripts of src/ run outside it.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        public readonly string name;
        public readonly string bindingPath;
        public event Action<CallbackContext> performed;

        public InputAction(string name, string bindingPath)
        {
            this.name = name;
            this.bindingPath = bindingPath;
        }

        public void Enable()
        {
            Disable();
            enabledActions.Add(this);
        }

        public void Disable()
        {
            enabledActions.Remove(this);
        }

        // Called by the host: the control at this path is pressed.
        public static void Press(string controlPath)
        {
            foreach (var action in enabledActions.FindAll(a => a.bindingPath == controlPath))
            {
                action.performed?.Invoke(new CallbackContext { action = action });
            }
        }

        public struct CallbackContext
        {
            public InputAction action;
        }
    }
}
