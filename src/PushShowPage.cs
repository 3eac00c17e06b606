/*
 * Parses one underscore-separated record of page id, max show count, show percentage and page
 * type; "3_2_50_1" gives 3, 2, 50 and 1.
 */
using UnityEngine;

public class PushShowPage 
{
    public int pageId;
    public int showCount;
    public int showPercentage;
    public int pageType;//0 界面 1 页面 
    public PushShowPage(string pushdata)
    {
        string[] junks = pushdata.Split('_');
        // A wrong part count is only logged: fewer than four parts then throws while indexing, and
        // extra parts are ignored.
        if (junks.Length != 4)
        {
            Debug.LogError("显示页面数据格式错误");

        }
        this.pageId = int.Parse(junks[0]);//页面ID
        this.showCount = int.Parse(junks[1]);//最多显示次数
        this.showPercentage = int.Parse(junks[2]);//显示概率
        this.pageType = int.Parse(junks[3]);//10视界面类型
        
    }
}
