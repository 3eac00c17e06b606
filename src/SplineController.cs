using UnityEngine;

/// <summary>
/// A path through this object's child points (old roads' guide lines, coin rows, the intro run),
/// walked over Duration seconds.
/// </summary>
public class SplineController : MonoBehaviour
{
    public float Duration = 10;
    public bool AutoClose;
    private SpawnSplineController controller = new SpawnSplineController();
    private SpawnSplineInterpolator interp = new SpawnSplineInterpolator();
    private bool isSetup;

    // A pooled road comes back elsewhere: its path is built again from where its points now lie.
    void OnEnable()
    {
        isSetup = false;
    }

    /// <summary>Builds the path from the children; force rebuilds it when already built.</summary>
    public void Setup(bool force)
    {
        if (isSetup && !force) return;
        Transform[] points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i);
        controller.Duration = Duration;
        controller.SetupSplineController(points);
        controller.Setup(AutoClose, interp);
        isSetup = true;
    }

    public Vector3 GetPointAtTime(float t)
    {
        Setup(false);
        return interp.Count > 0 ? interp.GetHermiteAtTime(t) : transform.position;
    }

    public Quaternion GetQuaternionAtTime(float t)
    {
        Setup(false);
        return interp.Count > 0 ? interp.GetQuaternionAtTime(t) : transform.rotation;
    }

    public Vector3 GetPointAtPercent(float percent)
    {
        return GetPointAtTime(percent * Duration);
    }

    public Quaternion GetQuaternionAtPercent(float percent)
    {
        return GetQuaternionAtTime(percent * Duration);
    }
}
