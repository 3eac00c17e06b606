using System.Collections.Generic;
using UnityEngine;

/// <summary>The page dots under a paged panel: count dots shown, the one at index lit.</summary>
public class UIPositionPoint : MonoBehaviour
{
    public List<GameObject> m_points = new List<GameObject>();
    public List<GameObject> m_lights = new List<GameObject>();

    public void init(int index, int count)
    {
        for (int i = 0; i < m_points.Count; i++) m_points[i].SetActive(i < count);
        for (int i = 0; i < m_lights.Count; i++) m_lights[i].SetActive(i == index);
    }
}
