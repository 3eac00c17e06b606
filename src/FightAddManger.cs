using UnityEngine;
/// <summary>
/// 战力增加管理类
/// </summary>
public class FightAddManger : MonoBehaviour {
    private static FightAddManger s_instance;
    /// <summary>
    /// 静态实例
    /// </summary>
    public static FightAddManger instance
    {
        get { return s_instance; }
    }
    /// <summary>
    /// 提示效果
    /// </summary>
    public UITextAdd m_textAdd;


    void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// 战力增加
    /// </summary>
    /// <param name="number"></param>
    public void UpFightValue(int number)
    {
        // Activated before init so the popup object is visible again for each gain. No finish
        // callback is passed.
        m_textAdd.gameObject.SetActive(true);
        m_textAdd.init(number, null);
    }
}
