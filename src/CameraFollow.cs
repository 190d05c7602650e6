/*
 * Each physics step, moves the camera part of the way toward target plus a fixed world offset,
 * then aims it at lookAtTarget.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform lookAtTarget; 
    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;

    void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        // Lerp clamps smoothSpeed times the step time to 0..1, so a value of 1 or more jumps
        // straight to the goal.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPosition;

        transform.LookAt(lookAtTarget);
    }
}
