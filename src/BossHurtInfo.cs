using UnityEngine;

/// <summary>A hit on the endless boss: the damage and where in the world to show it.</summary>
public class BossHurtInfo
{
    public int HurtNum;
    public Vector3 ShowWorldPos;
}
