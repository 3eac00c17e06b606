using UnityEngine;

/// <summary>The interpolator component that moving obstacles and road splines sample.</summary>
public class SplineObstacleInterpolator : MonoBehaviour
{
    private SpawnSplineInterpolator interp = new SpawnSplineInterpolator();
    private bool useRotations = true;

    public void Reset()
    {
        interp.Reset();
        interp.wrapMode = ObstacleWrapMode.ONCE;
    }

    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
    {
        interp.AddPoint(pos, quat, timeInSeconds, easeInOut);
    }

    public void SetAutoCloseMode(float closeTime)
    {
        interp.SetAutoCloseMode(closeTime);
    }

    /// <summary>Fixes the points for sampling; rotations false makes GetQuaternionAtTime keep the object's own.</summary>
    public void StartInterpolation(bool rotations, ObstacleWrapMode mode)
    {
        useRotations = rotations;
        if (interp.wrapMode != ObstacleWrapMode.LOOP) interp.wrapMode = mode;
    }

    public Vector3 GetHermiteAtTime(float t)
    {
        return interp.GetHermiteAtTime(t);
    }

    public Quaternion GetQuaternionAtTime(float t)
    {
        return useRotations ? interp.GetQuaternionAtTime(t) : transform.rotation;
    }
}
