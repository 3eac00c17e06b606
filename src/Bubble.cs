using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A floating number (damage, score) that rises and drifts sideways, then hands itself back through the callback.</summary>
public class Bubble : MonoBehaviour
{
    public Text m_textNumber;
    public float m_duration = 0.8f;
    public Vector3 m_offset = new Vector3(0.3f, 0.5f, 0);

    /// <summary>move is the sideways direction: 1 right, -1 left.</summary>
    public void SetNumber(string number, Color color, Vector3 position, int move, CallBack_Void callBack)
    {
        m_textNumber.text = number;
        m_textNumber.color = color;
        transform.position = position;
        StopAllCoroutines();
        StartCoroutine(Fly(position, new Vector3(m_offset.x * move, m_offset.y, 0), callBack));
    }

    IEnumerator Fly(Vector3 from, Vector3 offset, CallBack_Void callBack)
    {
        for (float t = 0; t < m_duration; t += Time.deltaTime)
        {
            transform.position = from + offset * (t / m_duration);
            yield return null;
        }
        if (callBack != null) callBack();
    }
}
