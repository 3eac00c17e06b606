using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run HUD's tips layer: flying coins (pooled copies of m_runCoin, tracked in m_listCoins), the
/// burst at the coin counter, crit numbers, the red hit flash and the last-wave notice.
/// </summary>
public class GameRunTipsUI : MonoBehaviour
{
    public GameRunCoin m_runCoin;
    public ParticleSystem m_runCoinEffect;
    public UILabel m_crit;
    public GameObject m_redImage;
    public GameObject m_lastWave;
    public float m_effectTime = 1f;
    public float m_redTime = 0.3f;
    public float m_lastWaveTime = 2f;
    public List<GameObject> m_listCoins = new List<GameObject>();

    public void ShowCoinEffect()
    {
        GameObject effect = GameHelper.InstantiateObject(m_runCoinEffect.gameObject);
        effect.GetComponent<ParticleSystem>().Play();
        StartCoroutine(RecycleEffect(effect));
    }

    IEnumerator RecycleEffect(GameObject effect)
    {
        yield return new WaitForSeconds(m_effectTime);
        GameHelper.DestroyObject(effect, m_runCoinEffect.gameObject);
    }

    public void ShowRedImage()
    {
        m_redImage.SetActive(true);
        CancelInvoke("HideRedImage");
        Invoke("HideRedImage", m_redTime);
    }

    void HideRedImage()
    {
        m_redImage.SetActive(false);
    }

    public void ShowLastWave()
    {
        m_lastWave.SetActive(true);
        CancelInvoke("HideLastWave");
        Invoke("HideLastWave", m_lastWaveTime);
    }

    void HideLastWave()
    {
        m_lastWave.SetActive(false);
    }
}
