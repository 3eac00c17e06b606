/*
 * Displays one PK combatant's portrait, name and health, using three stacked sliders that animate
 * down to the current health. InitGame fills the sliders from GameDataManager. UpdateBlood reads
 * the new health, sets a drain rate and hides sliders by health fraction. Update then lowers the
 * sliders each frame until they reach the stored health.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKRoleUI : MonoBehaviour
{
    public Image roleIcon;
    public Text roleNickName;

    public Slider m_sliderGreen;
    public Slider m_sliderYellow;
    public Slider m_sliderRed;

    public Text roleBloodText;

    /// <summary>
    /// Seconds a health drop takes to drain on the bars.
    /// </summary>
    public float reduceRoleBloodTime = 0.2f;

    private float roleBlood;
    private float lastRoleBlood;
    private float reduceRoleBloodRate;

    public DG.Tweening.DOTweenAnimation tweenAnimation;

    public void InitGame(string _iconName, string _nickName)
    {
        GameHelper.SetSpriteCustom(roleIcon, _iconName);
        roleNickName.text = _nickName;

        // All three sliders are reactivated here because UpdateBlood may have hidden some of them
        // earlier.
        m_sliderGreen.gameObject.SetActive(true);
        m_sliderYellow.gameObject.SetActive(true);
        m_sliderRed.gameObject.SetActive(true);

        m_sliderGreen.maxValue = GameDataManager.getVali(G_DataType.PK赛角色生命, false);
        m_sliderYellow.maxValue = GameDataManager.getVali(G_DataType.PK赛角色生命, false);
        m_sliderRed.maxValue = GameDataManager.getVali(G_DataType.PK赛角色生命, false);

        m_sliderGreen.value = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false);
        m_sliderYellow.value = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false);
        m_sliderRed.value = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false);

        roleBlood = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false);
        // Equal values mean no drain is pending, so Update leaves the freshly set sliders alone.
        lastRoleBlood = roleBlood;
    }

    public void UpdateBlood(bool _isShowTween)
    {
        if (tweenAnimation != null)
        {
            tweenAnimation.DORewind();
            tweenAnimation.DORestart();
        }
        roleBloodText.text = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false).ToString() + "/" + GameDataManager.getVali(G_DataType.PK赛角色生命, false);
        float rate = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false) * 1f / GameDataManager.getVali(G_DataType.PK赛角色生命, false);
        lastRoleBlood = roleBlood;
        roleBlood = GameDataManager.getVali(G_DataType.PK赛当前角色生命, false);
        // The rate covers the drop within reduceRoleBloodTime seconds; for example, 100 falling to
        // 80 over 0.2 s gives 100 per second.
        reduceRoleBloodRate = (lastRoleBlood - roleBlood) * 1f / reduceRoleBloodTime;

        // At two thirds or more, all three bars stay visible; from one third up, the green bar is
        // hidden; below one third, only the red bar remains. For example, 50 of 100 hides the
        // green bar. Bars are shown again only in InitGame.
        if (rate >= 0.66f)
        {

        }
        else if (rate >= 0.33f)
        {
            m_sliderGreen.gameObject.SetActive(false);
        }
        else
        {
            m_sliderYellow.gameObject.SetActive(false);
            m_sliderGreen.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // The green slider's value gates all three bars, and each bar is clamped to roleBlood so
        // none undershoots. Only decreases are animated here.
        if (m_sliderGreen.value > (roleBlood ))
        {
            m_sliderGreen.value -= Time.deltaTime * reduceRoleBloodRate;
            if (m_sliderGreen.value < (roleBlood))
            {
                m_sliderGreen.value = roleBlood;
            }
            m_sliderYellow.value -= Time.deltaTime * reduceRoleBloodRate;
            if (m_sliderYellow.value < (roleBlood))
            {
                m_sliderYellow.value = roleBlood;
            }
            m_sliderRed.value -= Time.deltaTime * reduceRoleBloodRate;
            if (m_sliderRed.value < (roleBlood))
            {
                m_sliderRed.value = roleBlood;
            }
        }
    }
}
