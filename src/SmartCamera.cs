/*
 * Each physics step, moves the object toward a Rigidbody2D target and zooms out as the target
 * speeds up. One smoothed scale factor drives every camera's size, the background Follow and the
 * zone's scale, so they stay in step. A smoothed offset proportional to velocity shifts the follow
 * point.
 */
using UnityEngine;

public class SmartCamera : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D target;
    [SerializeField]
    private CameraSettings config;
    [SerializeField]
    private Camera[] cameras;
    [SerializeField]
    private Transform zone;

    [SerializeField]
    private Follow backGround;

    private Vector3 currentVelocity;

    private float currentCamScale; private float camScaleChange;

    private Vector2 currentOffset; private Vector2 offsetChange;

    private void Start()
    {
        // Scale 1 matches a target at rest, so the zoom starts from the base camera size.
        currentCamScale = 1;
    }

    private void FixedUpdate()
    {
        //Dynamically changes size of the camera based on velocity
        currentCamScale = Mathf.SmoothDamp(currentCamScale,
            1 + target.velocity.magnitude * config.sizeVelocityFactor,
            ref camScaleChange, config.cameraResizeSmooth);

        for (int i = 0; i < cameras.Length; i++)
        {
            // For example, with cameraSize 5, a speed of 10 and sizeVelocityFactor 0.1, the target
            // scale is 2, and the size eases toward 10.
            cameras[i].orthographicSize = config.cameraSize * currentCamScale;
        }

        backGround.Scale(currentCamScale);

        zone.localScale = Vector3.one * currentCamScale;

        //Dynamically offsets the camera based on velocity
        currentOffset = Vector2.SmoothDamp(currentOffset,
            target.velocity * config.offsetVelocityFactor,
            ref offsetChange, config.offsetSmooth);

        //Following behaviour
        float normalizedDistance = Vector3.Distance(target.position + currentOffset, transform.position) / config.maxDistance;
        // The curve maps the normalized distance to a smoothing time. A distance of 5 with
        // maxDistance 10 evaluates the curve at 0.5.
        float smoothTime = config.smoothFromDistance.Evaluate(normalizedDistance);
        transform.position = Vector3.SmoothDamp(transform.position,
            target.position + currentOffset, ref currentVelocity, smoothTime);
    }
}
