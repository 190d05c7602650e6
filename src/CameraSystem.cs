/*
 * Moves through the cameras one at a time each time the switchCamera input action fires. For
 * indices 1 to 4, it enables one camera and its AudioListener and disables the other three. Awake
 * creates the input object and subscribes to the action. OnEnable and OnDisable turn input
 * handling on and off with the component. Start resets the index to 1 and shows the speed effect,
 * which stays visible only while camera 1 is selected.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
    
    private PlayerControls controls;

    /// <summary>
    /// Upper bound before the index wraps to 1; with 3, presses go 1, 2, 3, 1 and camera 4 is
    /// skipped.
    /// </summary>
    public float nbCameraMax;
    /// <summary>
    /// One-based index of the selected camera; it is stored as a float but only changes in whole
    /// steps of 1.
    /// </summary>
    public float activeCamera;

    public Camera camera01;
    public AudioListener audioCamera01;

    public Camera camera02;
    public AudioListener audioCamera02;

    public Camera camera03;
    public AudioListener audioCamera03;

    public Camera camera04;
    public AudioListener audioCamera04;

    public GameObject psSpeedEffect;


    private void Awake()
    {
        controls = new PlayerControls();
        // The handler ignores the callback context, so each performed event moves exactly one
        // camera forward.
        controls.Gameplay.switchCamera.performed += ctx => { myCameraSwitch(); };
    }
    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    void Start()
    {
        // Start only sets the index; the scene setup decides which cameras are enabled before the
        // first switch.
        activeCamera = 1;
        psSpeedEffect.SetActive(true);
    }


    void myCameraSwitch()
    {
        activeCamera = activeCamera + 1;

        // If nbCameraMax is above 4, indices 5 and up match no branch below, so every camera keeps
        // its current state.
        if (activeCamera > nbCameraMax)
        {
            activeCamera = 1;
        }

        if (activeCamera == 1)
        {
            camera01.enabled = true;
            audioCamera01.enabled = true;
            camera02.enabled = false;
            audioCamera02.enabled = false;
            camera03.enabled = false;
            audioCamera03.enabled = false;
            camera04.enabled = false;
            audioCamera04.enabled = false;

            // The speed particle effect shows only with camera 1.
            psSpeedEffect.SetActive(true);
        }

        if (activeCamera == 2)
        {
            camera01.enabled = false;
            audioCamera01.enabled = false;
            camera02.enabled = true;
            audioCamera02.enabled = true;
            camera03.enabled = false;
            audioCamera03.enabled = false;
            camera04.enabled = false;
            audioCamera04.enabled = false;

            psSpeedEffect.SetActive(false);
        }

        if (activeCamera == 3)
        {
            camera01.enabled = false;
            audioCamera01.enabled = false;
            camera02.enabled = false;
            audioCamera02.enabled = false;
            camera03.enabled = true;
            audioCamera03.enabled = true;
            camera04.enabled = false;
            audioCamera04.enabled = false;

            psSpeedEffect.SetActive(false);
        }

        if (activeCamera == 4)
        {
            camera01.enabled = false;
            audioCamera01.enabled = false;
            camera02.enabled = false;
            audioCamera02.enabled = false;
            camera03.enabled = false;
            audioCamera03.enabled = false;
            camera04.enabled = true;
            audioCamera04.enabled = true;

            psSpeedEffect.SetActive(false);
        }

    }
}
