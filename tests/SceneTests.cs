/*
 * Checks the example's scene with xUnit. Each test gets a fresh Scene with Start already sent,
 * runs frames through Frame and compares the cameras, camera system and touch input with values
 * worked out from the scene's own settings. Parallel runs are turned off because GameObject.Find's
 * object list, the input axes and the enabled input actions are static.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static InputManager.ButtonState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's scene and destroys its objects afterwards.
public abstract class SceneTest : IDisposable
{
    protected readonly Scene scene = new Scene();

    protected SceneTest()
    {
        scene.Start();
    }

    public void Dispose()
    {
        // Destroying takes the objects out of GameObject.Find's static list, so the next test's
        // Find of camera01 reaches its own scene's objects, not these.
        scene.objects.ForEach(UnityEngine.Object.DestroyImmediate);
        Input.axes.Clear();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Near(new[] { expected.x, expected.y, expected.z }, new[] { actual.x, actual.y, actual.z });
    }

    protected static void Near(Quaternion expected, Quaternion actual)
    {
        Near(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w });
    }

    static void Near(float[] expected, float[] actual)
    {
        // Values are compared component by component within 1e-4, lengths included; a quaternion
        // and its negation are the same rotation but fail here.
        Assert.Equal(expected, actual, (a, b) => Math.Abs(a - b) < 1e-4f);
    }
}

public class CarCameraTests : SceneTest
{
    CameraFollow01 camera => Find<CameraFollow01>("camera01");

    [Fact]
    public void FollowsInTheCarsFrameOnTheGroundAndAWorldOffsetInTheAir()
    {
        // After one turning frame, an empty frame should move camera01 a tenth of the way toward
        // the car's local offset point.
        scene.Frame("q");
        var from = camera.transform.position;
        scene.Frame("");
        Near(Vector3.Lerp(from, scene.car.TransformPoint(camera.offsetLocalPosition), 0.1f), camera.transform.position);

        // The first j frame lifts the wheels; over the second, the camera should close a tenth of
        // the gap to car.position + offsetWorldPosition, here (0, 5, -8).
        scene.Frame("j");
        from = camera.transform.position;
        scene.Frame("j");
        Near(Vector3.Lerp(from, scene.car.position + camera.offsetWorldPosition, 0.1f), camera.transform.position);

        Find<amortisseur_01>("amortisseur_FL").gameObject.SendMessage("OnTriggerStay", scene.ground);
        camera.gameObject.SendMessage("Update");
        Assert.False(camera.activeWorldPosition);
    }

    [Fact]
    public void LooksAtTheTargetOutOfTheZoneAndTurnsWithTheCarInIt()
    {
        var from = camera.transform.rotation;
        scene.Frame("w");
        // The expected rotation eases by laSmoothSpeedRotation times Time.deltaTime, 4.2 × 0.02 =
        // 0.084 of the way toward facing the car.
        Assert.Equal(4.2f, camera.laSmoothSpeedRotation, 4);
        Near(Quaternion.Lerp(from, Quaternion.LookRotation(scene.car.position - camera.transform.position), 4.2f * Time.deltaTime), camera.transform.rotation);
        for (int i = 0; i < 100; i++)
        {
            scene.Frame("");
        }
        Assert.Equal(20f, camera.laSmoothSpeedRotation);

        // "fe" enters the zone and turns the car; the next frame should ease 0.12 of the way
        // toward the car's rotation times offsetRotation.
        scene.Frame("fe");
        from = camera.transform.rotation;
        scene.Frame("f");
        Near(Quaternion.Lerp(from, scene.car.rotation * camera.offsetRotation, 0.12f), camera.transform.rotation);
        Assert.Equal(4f, camera.laSmoothSpeedRotation);
    }
}

public class FollowCameraTests : SceneTest
{
    [Fact]
    public void ChaseCameraClosesItsShareOfTheGapAndFacesTheTarget()
    {
        var camera = Find<CameraFollow>("camera02");
        var from = camera.transform.position;
        scene.Frame("w");
        // w moves the car to (0, 0, 1), so the target is (0, 3, -6), and a tenth of the gap from
        // (0, 3, -7) gives (0, 3, -6.9); 0.1 is smoothSpeed 5 × 0.02.
        Near(Vector3.Lerp(from, scene.car.position + camera.offset, 0.1f), camera.transform.position);
        Near(Quaternion.LookRotation(scene.car.position - camera.transform.position), camera.transform.rotation);
    }

    [Fact]
    public void SmoothFollowEasesTowardTheTargetsPositionAndRotation()
    {
        var camera = Find<SmoothFollow>("camera03");
        var from = camera.transform.position;
        scene.Frame("we");
        // The factors match the settings: 0.1 is smoothSpeedPosition 5 × Time.deltaTime 0.02, and
        // 0.08 is smoothSpeedRotation 4 × 0.02.
        Near(Vector3.Lerp(from, scene.car.position + camera.offset, 0.1f), camera.transform.position);
        Near(Quaternion.Lerp(Quaternion.identity, scene.car.rotation, 0.08f), camera.transform.rotation);
    }

    [Fact]
    public void LookAtCameraFacesItsTarget()
    {
        scene.Frame("w");
        var camera = scene.cameras[3].transform;
        Near(Quaternion.LookRotation(scene.car.position - camera.position), camera.rotation);
    }
}

public class CameraSystemTests : SceneTest
{
    [Fact]
    public void EachPressMovesToTheNextCameraAndWrapsAfterTheLast()
    {
        // Four presses step the active camera to 2, 3, 4 and back to 1; only that camera and its
        // listener are enabled, and the speed effect shows only on camera 1.
        foreach (var active in new[] { 2, 3, 4, 1 })
        {
            scene.Frame("c");
            Assert.Equal(active, scene.system.activeCamera);
            Assert.Equal(Enumerable.Range(1, 4).Select(i => i == active), scene.cameras.Select(c => c.enabled));
            Assert.Equal(Enumerable.Range(1, 4).Select(i => i == active), scene.cameras.Select(c => c.gameObject.GetComponent<AudioListener>().enabled));
            Assert.Equal(active == 1, scene.system.psSpeedEffect.activeSelf);
        }
    }

    [Fact]
    public void PressesChangeNothingWhileDisabled()
    {
        scene.system.enabled = false;
        scene.Frame("c");
        Assert.Equal(1, scene.system.activeCamera);
        Assert.True(scene.cameras[0].enabled);
    }
}

public class TouchInputTests : SceneTest
{
    [Fact]
    public void PressIsPressedDownThenHeldAndReleaseIsReleasedThenNone()
    {
        // Select is lazy: the frames run one by one while Assert.Equal enumerates, each reading
        // the state right after its own frame.
        var states = new[] { "l", "l", "", "" }.Select(keys => { scene.Frame(keys); return scene.left.CurrentState; });
        Assert.Equal(new[] { PressedDown, Held, Released, None }, states);
    }

    [Fact]
    public void SteeringMovesTowardTheHeldSideAndBackToTheCentre()
    {
        // touchTimer should move 0.02 per frame; rounding to two places hides float error.
        var steer = new[] { "l", "l", "", "d", "d" }.Select(keys => { scene.Frame(keys); return Math.Round(scene.input.touchTimer, 2); });
        Assert.Equal(new[] { -0.02, -0.04, -0.02, 0, 0.02 }, steer);

        Input.axes["Horizontal"] = 0.5f;
        Assert.Equal(0f, scene.input.HorizontalInput, 4);
    }
}
