/*
 * Runs the scripts of src/ outside the engine from the console. The Scene constructor builds and
 * wires the car, wheels, ground, trigger zone, four cameras, camera system and input manager, and
 * Start is sent once. Each input line then becomes one frame: Frame turns the line's characters
 * into inputs and car moves, sends that frame's messages to every object and returns a status
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

// Plays the engine's part: builds the scene, then runs one frame for each line read.
var scene = new Scene();
scene.Start();
string line;
// ReadLine gives null at the end of input, which is the loop's only exit.
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Frame(line));
}

public class Scene
{
    /// <summary>
    /// Objects are kept in creation order; Send walks this list, so it also fixes the order in
    /// which scripts get each message.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly Camera[] cameras = new Camera[4];
    public readonly Transform car;
    public readonly Collider ground, zone;
    public readonly TouchButton left, right;
    public readonly InputManager input;
    public readonly CameraSystem system;
    int frame;

    GameObject Make(string name)
    {
        var gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    Camera MakeCamera(int number, Vector3 position)
    {
        var gameObject = Make("camera0" + number);
        gameObject.transform.position = position;
        var camera = cameras[number - 1] = gameObject.AddComponent<Camera>();
        // The listener's value is reused for the camera, so only camera 1 and its listener start
        // enabled; the other three get OnEnable at creation, then OnDisable.
        camera.enabled = gameObject.AddComponent<AudioListener>().enabled = number == 1;
        return camera;
    }

    public Scene()
    {
        car = Make("car01_OK").transform;
        car.gameObject.AddComponent<CarController_01>();
        foreach (var wheel in new[] { "RR", "RL", "FR", "FL" })
        {
            Make("amortisseur_" + wheel).AddComponent<amortisseur_01>();
        }
        ground = Make("ground").AddComponent<Collider>();
        zone = Make("FKCameraSwitch").AddComponent<Collider>();

        var follow01 = MakeCamera(1, new Vector3(0, 2, -6)).gameObject.AddComponent<CameraFollow01>();
        follow01.target = follow01.lookAtTarget = car;
        follow01.offsetLocalPosition = new Vector3(0, 2, -6);
        follow01.offsetWorldPosition = new Vector3(0, 5, -8);
        follow01.offsetRotation = Quaternion.AngleAxis(10, new Vector3(1, 0, 0));

        var follow = MakeCamera(2, new Vector3(0, 3, -7)).gameObject.AddComponent<CameraFollow>();
        follow.target = follow.lookAtTarget = car;
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(0, 3, -7);

        var smooth = MakeCamera(3, new Vector3(0, 1, -4)).gameObject.AddComponent<SmoothFollow>();
        smooth.target = smooth.lookAtTarget = car;
        smooth.smoothSpeedPosition = 5;
        smooth.smoothSpeedRotation = 4;
        smooth.offset = new Vector3(0, 1, -4);

        MakeCamera(4, new Vector3(8, 4, 0)).gameObject.AddComponent<CameraLookAt>().lookAtTarget = car;

        system = Make("cameraSystem").AddComponent<CameraSystem>();
        system.nbCameraMax = 4;
        system.psSpeedEffect = Make("speedEffect");
        system.camera01 = cameras[0];
        system.camera02 = cameras[1];
        system.camera03 = cameras[2];
        system.camera04 = cameras[3];
        system.audioCamera01 = cameras[0].gameObject.GetComponent<AudioListener>();
        system.audioCamera02 = cameras[1].gameObject.GetComponent<AudioListener>();
        system.audioCamera03 = cameras[2].gameObject.GetComponent<AudioListener>();
        system.audioCamera04 = cameras[3].gameObject.GetComponent<AudioListener>();

        input = Make("inputManager").AddComponent<InputManager>();
        left = input.leftButton = Make("leftButton").AddComponent<TouchButton>();
        right = input.rightButton = Make("rightButton").AddComponent<TouchButton>();
    }

    void Send(string message, object value = null)
    {
        foreach (var gameObject in objects.ToArray())
        {
            gameObject.SendMessage(message, value);
        }
    }

    static void Touch(TouchButton button, bool pressed)
    {
        if (pressed)
        {
            button.PressDown();
        }
        else
        {
            button.Release();
        }
    }

    public void Start()
    {
        Send("Start");
    }

    /// <summary>
    /// Keys in the line: a or d steer, l and r hold the touch buttons, c presses the camera key, w
    /// moves the car, q or e turn it, j lifts the wheels and f puts the car in the zone.
    /// </summary>
    public string Frame(string keys)
    {
        frame++;
        // a wins when both are present: "ad" gives -1; with neither, the axis is 0.
        Input.axes["Horizontal"] = keys.Contains('a') ? -1 : keys.Contains('d') ? 1 : 0;
        Touch(left, keys.Contains('l'));
        Touch(right, keys.Contains('r'));
        if (keys.Contains('c'))
        {
            InputAction.Press("<Keyboard>/c");
        }
        // Each character counts on its own and in order, so "ww" moves two units and "we" moves
        // before it turns.
        foreach (var key in keys)
        {
            if (key == 'w')
            {
                car.position = car.position + car.rotation * new Vector3(0, 0, 1);
            }
            if (key == 'q' || key == 'e')
            {
                // Multiplying on the right turns the car about its own up axis, 15 degrees one way
                // for q and the other way for e.
                car.rotation = car.rotation * Quaternion.AngleAxis(key == 'q' ? -15 : 15, new Vector3(0, 1, 0));
            }
        }

        // FixedUpdate comes first, then the trigger messages, then Update, LateUpdate and
        // OnDrawGizmos, so this frame's Update already sees the new contact flags.
        Send("FixedUpdate");
        foreach (var wheel in objects.Where(o => o.name.StartsWith("amortisseur_")))
        {
            wheel.SendMessage(keys.Contains('j') ? "OnTriggerExit" : "OnTriggerStay", ground);
        }
        // The car is in the zone only on frames whose line holds f; every other frame sends
        // OnTriggerExit.
        car.gameObject.SendMessage(keys.Contains('f') ? "OnTriggerStay" : "OnTriggerExit", zone);
        Send("Update");
        Send("LateUpdate");
        Send("OnDrawGizmos");

        // One line per frame: frame number, active camera, whether the speed effect is shown,
        // steering to two decimals, button states, then every camera's position and rotation.
        return $"{frame} camera {system.activeCamera} effect {system.psSpeedEffect.activeSelf} steer {input.HorizontalInput:F2} "
            + $"left {left.CurrentState} right {right.CurrentState}"
            + string.Concat(cameras.Select(c => $" | {c.transform.position} {c.transform.rotation}"));
    }
}
