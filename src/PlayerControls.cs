using UnityEngine.InputSystem;

// The class that the Input System generates from the game's input actions.
public class PlayerControls
{
    public GameplayActions Gameplay = new GameplayActions();

    public void Enable()
    {
        Gameplay.switchCamera.Enable();
    }

    public void Disable()
    {
        Gameplay.switchCamera.Disable();
    }

    public class GameplayActions
    {
        public InputAction switchCamera = new InputAction("switchCamera", "<Keyboard>/c");
    }
}
