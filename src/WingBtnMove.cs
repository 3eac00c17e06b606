using UnityEngine;

/// <summary>The wing panel's arrow button, bobbing along its local x to draw the eye.</summary>
public class WingBtnMove : MonoBehaviour
{
    public float m_distance = 10f;
    public float m_period = 1f;
    Vector3 m_start;

    void OnEnable()
    {
        m_start = transform.localPosition;
    }

    void Update()
    {
        transform.localPosition = m_start + Vector3.right * (m_distance * Mathf.Sin(Time.time * 2f * Mathf.PI / m_period));
    }

    void OnDisable()
    {
        transform.localPosition = m_start;
    }
}
