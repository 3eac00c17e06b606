/*
 * Deactivates its GameObject m_HideTime seconds after each enable, summing frame time in Update;
 * enabling it again restarts the count from zero.
 */
using UnityEngine;

public class EffectHide : MonoBehaviour {

    public float m_HideTime = 1.5f;
    private float i_HideTime = 0f;
    private bool Is_StartCountDown = false;

    void OnEnable()
    {
        i_HideTime = 0;
        Is_StartCountDown = true;
    }

    void Update()
    {
        if (Is_StartCountDown) {
            i_HideTime += Time.deltaTime;
            if (i_HideTime >= m_HideTime) {
                Is_StartCountDown = false;
                gameObject.SetActive(false);
            }
        }
    }
	
}
