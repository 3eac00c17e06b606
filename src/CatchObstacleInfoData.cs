/*
 * Serializable local position, rotation and scale, each kept as a Vector3.
 */
using UnityEngine;

[System.Serializable]
public class CatchObstacleInfoData
{
    public Vector3 localPosition, localRotation, localScale;
}
