using UnityEngine;

/// <summary>The fish part of the run panel (局外UI 鱼); the PK panel only holds it.</summary>
public class GameRunFishUI : MonoBehaviour
{
}
