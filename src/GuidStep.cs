/*
 * Serializable settings for one guide step: finger and guide positions, parent transforms and
 * highlight objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GuidStep 
{
    public Vector3 vec3Finger;
    public Vector3 vec3Guid;
    public Transform transformParentFinger;
    public Transform transformParnetHighLight;
    public List<GameObject> listHighLight;
}
