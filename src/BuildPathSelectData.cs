using UnityEngine;

/// <summary>A build shown only on one path of a forked road.</summary>
[System.Serializable]
public class BuildPathSelectData
{
    public string buildName;
    public Vector3 localPosition, localRotation, localScale;
    public int pathId;
    [System.NonSerialized] public bool isSpawned;
    [System.NonSerialized] public bool isHide;
}
