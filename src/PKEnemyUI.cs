/*
 * Shows the PK opponent's health as a slider and "current/max" text, reading both values from
 * DataSaveManger on each redraw. init shows the bar and draws it without the shake; UpdateAIBlood
 * redraws it on each change, replaying the shake first when asked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The PK opponent's health bar: PK_AIBlood out of PK_AIMaxBlood from DataSaveManger.</summary>
public class PKEnemyUI : MonoBehaviour
{
    public Slider m_sliderBlood;
    public Text m_textBlood;
    public DG.Tweening.DOTweenAnimation tweenAnimation;

    /// <summary>
    /// The max is never below current health, so saved max 80 with health 100 shows 100/100.
    /// </summary>
    int maxBlood { get { return Mathf.Max(DataSaveManger.instance.GetVal(GameData_Type.PK_AIMaxBlood), DataSaveManger.instance.GetVal(GameData_Type.PK_AIBlood)); } }

    public void init()
    {
        gameObject.SetActive(true);
        m_sliderBlood.maxValue = maxBlood;
        UpdateAIBlood(false);
    }

    /// <summary>Shows the opponent's current health; _isShowTween plays the hit shake.</summary>
    public void UpdateAIBlood(bool _isShowTween)
    {
        if (_isShowTween && tweenAnimation != null)
        {
            // Rewinding first makes a hit during a running shake replay it from the start.
            tweenAnimation.DORewind();
            tweenAnimation.DORestart();
        }
        // Negative health is shown as 0.
        int blood = Mathf.Max(0, DataSaveManger.instance.GetVal(GameData_Type.PK_AIBlood));
        // Keeps the slider's range above zero when both values are 0.
        m_sliderBlood.maxValue = Mathf.Max(maxBlood, 1);
        m_sliderBlood.value = blood;
        m_textBlood.text = blood + "/" + maxBlood;
    }
}
