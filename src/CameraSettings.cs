/*
 * Stores tunable float settings as an asset, plus a curve falling linearly from 0.5 at 0 to 0.1 at
 * 1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CameraConfig")]
public class CameraSettings : ScriptableObject
{
    public float cameraSize = 5;
    public float sizeVelocityFactor = 0.1f;
    public float cameraResizeSmooth = 0.3f;
    public float offsetVelocityFactor;
    public float offsetSmooth = 0.3f;
    public float maxDistance = 5;
    public AnimationCurve smoothFromDistance = AnimationCurve.Linear(0, 0.5f, 1, 0.1f);
}
