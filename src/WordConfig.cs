/// <summary>
/// String constants gathered in one class: two UI tip messages and three sprite names for add-on
/// items.
/// </summary>
public class WordConfig
{
    /*战甲界面提示*/
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";

    /*奥特大乱斗跑酷界面各种附加道具对应的精灵名称*/
    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "hanbao";
    public const string GAMERUNUI_XUEGAO_SPRITENAME = "xuegao";
}
