/*
 * A serializable record of a named box: its local transform plus a collider's center and size.
 */
using UnityEngine;

[System.Serializable]
public class BoxColliderData
{
    public string name;
    public Vector3 localPosition, localScale, colliderCenter, colliderSize;
    public Quaternion localRotation;
}
