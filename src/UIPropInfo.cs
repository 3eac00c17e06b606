using UnityEngine;

/// <summary>
/// One video prop of the PK run (attack, defend or health pack): its button, what it gives (type +num,
/// the health pack in percent) and whether it was used this round.
/// </summary>
[System.Serializable]
public class UIPropInfo
{
    public enum PropInfoType
    {
        攻击,
        防御,
        生命,
    }

    public GameObject button;
    public bool isUsed;
    public PropInfoType type;
    public int num;
}
