/*
 * Adds to the camera's starting field of view in proportion to how far the screen ratio lies from
 * WidestRatio, measured against the gap between WidestRatio and TightestRatio.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour
{
    private Camera cam;
    public Vector2 WidestRatio = new Vector2(16, 9);
    public Vector2 TightestRatio = new Vector2(4, 3);
    [Space(20)]
    public float maxFov;
    public float minFov;
    private float currentFov;
    private void Awake()
    {
        cam = GetComponent<Camera>();
        currentFov = cam.fieldOfView;
        ComputeFov();
    }
    private void ComputeFov()
    {
        var actualRatio = (float)Screen.width / (float)Screen.height;
        var widestRatio = WidestRatio.x / WidestRatio.y;
        var delta = actualRatio - widestRatio;
        // Example: a 4:3 screen gives a delta of -0.444 over a 0.444 gap, so fov is -(maxFov -
        // minFov), and Abs adds maxFov - minFov. A 16:9 screen adds nothing.
        var fov = (maxFov - minFov) * delta / (WidestRatio.x / WidestRatio.y - TightestRatio.x / TightestRatio.y);
        cam.fieldOfView = currentFov + Mathf.Abs(fov);
    }
}
