using UnityEngine;

/// <summary>
/// 无尽页面
/// </summary>
public class UIEndlessNoticePanel : MonoBehaviour
{

    #region 配置变量

    private const string Name = "UIEndlessNoticePanel";

    #endregion

    #region 组件变量

    private static UIEndlessNoticePanel instance; //单例

    #endregion

    #region 私有变量

    private CallBack_Void_B tipsCallback; //回调
    /// <summary>
    /// This flag makes sure the callback fires only once, with true from Confirm, rather than again
    /// with false from Close; it is reset each time the page is opened.
    /// </summary>
    private bool flag = false;
    #endregion

    #region 回调

    private void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(callback);
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void initPage(CallBack_Void_B callback)
    {
        tipsCallback = callback;
        flag = false;
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnConfirm()
    {
        flag = true;
        if (tipsCallback != null)
        {
            tipsCallback(true);
        }

        OnClose();
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    public void OnClose()
    {
        if (!flag)
        {
            if (tipsCallback != null)
            {
                tipsCallback(false);
            }
        }
        UIManager.instance.HidePanel(Name);
    }

    #endregion
}
