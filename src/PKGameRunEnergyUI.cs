/*
 * Shows a PK energy gauge on a slider and a text label, and lets the player spend a full gauge on
 * a finishing attack. Values coming from SetEnegyPoint or addEnergy overwrite the stored energy
 * and redraw the slider, the percent label and the full-gauge fill objects. OnIptvEnergy and
 * OnClickEnergy both require energy at m_energyMax, call UseSkill, and clear energy to zero only
 * when that call returns true. init with refreshData true resets energy, hides the point marker
 * and the tips, then redraws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKGameRunEnergyUI : MonoBehaviour {

    #region f i e l d

    public int m_energyMax = 100;
    private int m_energy = 0;
    public Slider m_sliderEnergy;
    public Text m_textEnergy;
    public float m_Fdelay = 1;
    public float m_FdurationSkill = 3;
    public float m_FdurationEnergy = 0.1f;
    public float m_FdurationShowTips = 0.5f;

    public GameRunEnergyPoint m_point;
    public List<Vector3> m_listEnergy;
    public GameObject[] m_listObjectEnergyFill;
    public Vector3 m_vec3Point;

    private float m_FdurationSkillSelf = 0;

    public GameObject m_objectEnergyTips;

    #endregion

    #region  f u n c t i o n

	#region f u n c t i o n

    private SkillConfig m_skillConfig { get { return GameRunSkillUI.s_listSkill[3]; } }

	#endregion
	
    // 接收PK赛场上的能量值
    public void SetEnegyPoint(float _value) {
        // The float is truncated toward zero, so 37.9 becomes 37.
        addEnergy((int)_value);
    }

    public void addEnergy(int energy) {
        // The value replaces the stored energy rather than adding to it, and nothing here clamps
        // it to m_energyMax.
        m_energy = energy;
        RefreshEnergy(m_energy);
    }

    public void ShowEnergyTips() {
        // Stopping first restarts the timer, so repeated calls keep the tips visible for a full
        // m_FdurationShowTips after the last call.
        StopCoroutine("coroutine_tips");
        StartCoroutine("coroutine_tips");
    }

    IEnumerator coroutine_tips() {
        m_objectEnergyTips.SetActive(true);
        yield return new WaitForSeconds(m_FdurationShowTips);
        m_objectEnergyTips.SetActive(false);
    }

    // 刷新能量
    void RefreshEnergy(float value) {

        m_sliderEnergy.maxValue = m_energyMax;
        m_sliderEnergy.value = (int)value;
        // For value 50 and max 100 this shows 50%; for max 80 and value 30 it shows 37.5%.
        m_textEnergy.text = ((m_sliderEnergy.value * 1.0f / m_sliderEnergy.maxValue * 100) + "%").ToString();

        for (int i = 0; i < m_listObjectEnergyFill.Length; i++) {
            // The fill objects are shown only while the gauge is exactly full.
            m_listObjectEnergyFill[i].SetActive(m_sliderEnergy.value == m_sliderEnergy.maxValue);
        }
    }

	#region i n t e r f a c e

    public string m_stringEnergyNotEnough;

    public void init(bool refreshData = true) {
        // With false the view is only shown, keeping the current energy and tips state.
        if (!refreshData) {
            gameObject.SetActive(true);
        }
        else {
            initData();
            Refresh();
        }
    }

    private void Refresh() {
        RefreshEnergy(m_energy);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    private void initData() {
        gameObject.SetActive(true);
        m_energy = 0;
        m_point.gameObject.SetActive(false);
        m_objectEnergyTips.SetActive(false);
        m_FdurationSkillSelf = 0;
    }

    // 摇 Y 技能
    public bool OnIptvEnergy() {
        // Returns false when the gauge is not full or the attack call fails, and energy is kept in
        // both cases.
        if (m_energy < m_energyMax) {
            return false;
        }
        else {
            if (UseSkill()) {
                m_energy = 0;
                RefreshEnergy(m_energy);
                return true;
            }
            else {
                return false;
            }
        }
    }

    public void OnClickEnergy() {
        if (m_energy < m_energyMax) {
            UIManager.instance.showAlertTip(m_stringEnergyNotEnough);
        }
        else {
            if (UseSkill()) {
                m_energy = 0;
                RefreshEnergy(m_energy);
            }
        }
    }

    public void Update() {
        if (m_FdurationSkillSelf > 0) {
            // Counts down by frame time and stops at zero.
            m_FdurationSkillSelf = Mathf.Max(0, m_FdurationSkillSelf - Time.deltaTime);
        }
    }

    public bool UseSkill() {
        return LTUIInterface.instance.mInf.roleReleasePKFinishAttack();
    }

    public void SetActive(bool isActive) {
        gameObject.SetActive(isActive);
    }
    #endregion

    #endregion f u n c t i o n

}
