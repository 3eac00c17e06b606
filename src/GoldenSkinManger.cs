using System.Collections.Generic;

/// <summary>
/// The golden skins (Resources/GoldenSkinConfig), one a role, found by the role's showIndex.
/// s_isShowGoldSkin says whether the skin offers are shown at all (off in this version).
/// </summary>
public class GoldenSkinManger
{
    public const string ConfigName = "GoldenSkinConfig";
    public static bool s_isShowGoldSkin;

    private static GoldenSkinManger s_instance;
    public static GoldenSkinManger instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GoldenSkinManger();
                FileUtil.loadConfig(ConfigName, ref s_instance.m_skins, null, false);
            }
            return s_instance;
        }
    }

    private List<GoldenSkinConfig> m_skins = new List<GoldenSkinConfig>();

    public GoldenSkinConfig getSkinbyShowIndex(int showIndex)
    {
        return m_skins.Find(s => s.showIndex == showIndex);
    }

    public GoldenSkinConfig getSkinAttrsByItemIDByIndex(int showIndex) { return getSkinbyShowIndex(showIndex); }
}
