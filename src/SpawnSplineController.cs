/*
 * Builds a timed spline from a set of Transforms: SetupSplineController stores them, Setup copies
 * their current positions into the given interpolator at evenly spaced times, and the getters pass
 * straight through to it. Setup must run before any query, because interp is null until then, and
 * later moves of the Transforms are not seen until Setup runs again.
 */
using UnityEngine;

/// <summary>The coin line of a SpawnCreater: an interpolator through its points over Duration.</summary>
public class SpawnSplineController
{
    public Transform[] mTransforms;
    public float Duration = 10;
    public bool drawGizmos = true;
    private SpawnSplineInterpolator interp;

    public void SetupSplineController(Transform[] points)
    {
        mTransforms = points;
    }

    public void Setup(bool autoClose, SpawnSplineInterpolator interpolator)
    {
        interp = interpolator;
        interp.Reset();
        if (mTransforms == null || mTransforms.Length < 2) return;
        // E.g. Duration 10 with 5 points: the points are 2.5 apart when open, or 2 apart when
        // closed, which leaves one step for the way back to the start.
        float step = autoClose ? Duration / mTransforms.Length : Duration / (mTransforms.Length - 1);
        for (int i = 0; i < mTransforms.Length; i++)
        {
            // The last point has no successor, so it keeps facing along the line from its
            // predecessor.
            Vector3 next = i + 1 < mTransforms.Length ? mTransforms[i + 1].position : mTransforms[i].position + (mTransforms[i].position - mTransforms[i - 1].position);
            interp.AddPoint(mTransforms[i].position, Quaternion.LookRotation(next - mTransforms[i].position), step * i, new Vector2(0, 1));
        }
        if (autoClose) interp.SetAutoCloseMode(step * mTransforms.Length);
    }

    public void Clear()
    {
        mTransforms = null;
        if (interp != null) interp.Reset();
    }

    public Vector3 getPointAtTime(float t)
    {
        return interp.GetHermiteAtTime(t);
    }

    public Quaternion GetQuaternionAtTime(float t)
    {
        return interp.GetQuaternionAtTime(t);
    }

    public void OnDrawGizmos()
    {
        if (!drawGizmos || interp == null || interp.Count < 2) return;
        Vector3 pre = getPointAtTime(0);
        for (float t = 0.1f; t <= Duration; t += 0.1f)
        {
            Vector3 pos = getPointAtTime(t);
            Gizmos.DrawLine(pre, pos);
            pre = pos;
        }
    }
}
