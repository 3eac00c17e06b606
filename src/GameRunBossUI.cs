using UnityEngine;

/// <summary>The boss part of the run panel; the PK panel only holds it.</summary>
public class GameRunBossUI : MonoBehaviour
{
}
