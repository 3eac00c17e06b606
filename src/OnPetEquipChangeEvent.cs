/*
 * Game event carrying the newly equipped pet id and the previous one, tagged with the EVT_TAG
 * string.
 */
using UnityEngine;

public class OnPetEquipChangeEvent : GameEvent
{
    public int curPetId;
    public int prePetId;

    public const string EVT_TAG = "OnPetEquipChangeEvent";
    public OnPetEquipChangeEvent(int curPetId, int prePetId) : base("OnPetEquipChangeEvent")
    {
        this.curPetId = curPetId;
        this.prePetId = prePetId;
    }
}
