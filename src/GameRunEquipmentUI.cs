using UnityEngine;

/// <summary>The equipment part of the run panel (局外UI 装备); the PK panel only holds it.</summary>
public class GameRunEquipmentUI : MonoBehaviour
{
}
