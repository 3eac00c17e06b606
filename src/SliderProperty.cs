/*
 * Fills one attribute row with the current and next-level values as two slider fills over a shared
 * maximum, and writes the label and current value. Passing false for isShow only hides the row.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 滑动条属性
/// </summary>
public class SliderProperty : MonoBehaviour
{
    /// <summary>
    /// 数值
    /// </summary>
    public Text m_curValue;

    /// <summary>
    /// 当前滑动值
    /// </summary>
    public Slider m_curSlider;
    /// <summary>
    /// 下一级滑动值
    /// </summary>
    public Slider m_nextSlider;

    /// <summary>
    /// 名字
    /// </summary>
    public Text m_name;

    public void Init(bool isShow, string name = "", int curValue = 0, int nextValue = 0, int maxValue = 0)
    {
        gameObject.SetActive(isShow);
        if (!isShow) return;
        // Ratios are taken in float. With current 30, next 45 and max 100, the fills are 0.3 and
        // 0.45.
        m_curSlider.value = curValue / (float)maxValue;
        m_nextSlider.value = nextValue / (float)maxValue;

        m_name.text = name + ":";
        // Names containing 速度 get a percent sign.
        m_curValue.text = name.Contains("速度") ? curValue + "%" : curValue.ToString();
    }
}
