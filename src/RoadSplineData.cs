/*
 * Saved transform, collider box, spline node positions and rotations, speed and track id of a road
 * spline.
 */
using UnityEngine;

[System.Serializable]
public class RoadSplineData
{
    public Vector3 localPosition, localScale, colliderCenter, colliderSize;
    public Quaternion localRotation;
    public Vector3[] splineNodesPos;
    public Quaternion[] splineNodesRot;
    public float speed;
    public int trackId;
}
