using UnityEngine;

/// <summary>
/// Chase camera: damped yaw and height behind the target, always facing it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    public float distance;
    public float height;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    /// <summary>
    /// Static, so the values are shared by every instance.
    /// </summary>
    public static float localHeight = 10;
    public static int minFactor = 10;
    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Distance 10 at yaw 90 places the camera at target minus (10, 0, 0) before the height is
        // set.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
