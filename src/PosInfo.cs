using System;
using UnityEngine;

/// <summary>Where an effect or model is shown: local position, local rotation and scale.</summary>
[Serializable]
public class PosInfo
{
    public Vector3 pos;
    public Vector3 rotate;
    public float size = 1f;
}
