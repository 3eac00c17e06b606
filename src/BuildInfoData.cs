/*
 * Serializable placement of a named build: local position, a rotation kept as a Vector3, scale,
 * and its component settings.
 */
using UnityEngine;

[System.Serializable]
public class BuildInfoData
{
    public string buildName;
    public Vector3 localPosition, localRotation, localScale;
    public BuildComponentInfoData buildCompInfo;
}
