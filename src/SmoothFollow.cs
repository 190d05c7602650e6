/*
 * Each physics step, eases this object toward target plus a world offset and toward the target's
 * rotation, each at its own rate.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform lookAtTarget; 
    public Transform target;
    public float smoothSpeedPosition;
    public float smoothSpeedRotation;
    public Vector3 offset;

    void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeedPosition * Time.deltaTime);
        transform.position = smoothedPosition;

        // create a Quaternion angle for the Lerp
        Quaternion targetRotation = target.rotation;
        // The fraction is clamped to 0..1; a rate of 10 with a 0.02 s step blends 20% of the way.
        Quaternion smoothedRotation = Quaternion.Lerp(transform.rotation, targetRotation, smoothSpeedRotation * Time.deltaTime);

        transform.rotation = smoothedRotation;
    }
}
