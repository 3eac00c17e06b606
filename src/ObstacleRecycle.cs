/*
 * Holds a per-obstacle distance that ObstacleGroup reads before recycling it.
 */
using UnityEngine;

public class ObstacleRecycle : MonoBehaviour
{
    public float distance;
}
