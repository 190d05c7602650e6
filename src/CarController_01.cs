/*
 * Keeps fkCameraSwitch true while the car stays in the trigger named FKCameraSwitch, and clears it
 * on leaving; other colliders are ignored.
 */
using UnityEngine;

public class CarController_01 : MonoBehaviour
{
    public bool fkCameraSwitch;

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "FKCameraSwitch")
        {
            fkCameraSwitch = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "FKCameraSwitch")
        {
            fkCameraSwitch = false;
        }
    }
}
