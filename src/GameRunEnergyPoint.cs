using UnityEngine;

/// <summary>The glow point that runs along the PK energy bar; the energy UI only shows or hides it.</summary>
public class GameRunEnergyPoint : MonoBehaviour
{
}
