/*
 * Singleton that loads the shoe config into a dictionary keyed by item id and answers shoe
 * questions for the UI. The questions cover which shoe the current role wears, whether all shoes
 * are unlocked, and which effect prefab to spawn. It also decides when the shoe panel may pop up
 * during play. That decision uses a global first-show flag and a per-role flag kept in
 * PlayerPrefs. Shoe item ids are treated as 1500 plus a zero-based index, both in the unlock check
 * and in GetShoesEffect.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShoesManager : MonoBehaviour
{
    private const string SHOESCONFIGNAME = "ShoesConfig";

    public static ShoesManager instance;
    public static float shoesShowOnceDistance = 10;
    public static String PlayerPrefs_ShoesShowOnce = "shoes_show_once_";

    private int _ShoesCount;
    public int m_ShoesConut { get { return _ShoesCount; } }
    public GameObject[] objShoesEffects;

    /// <summary>
    /// Only the first instance becomes the singleton. Later instances stay alive but are never
    /// referenced through instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public int cur_ShoesId
    {
        get
        {
            // Looks up the current role's configured shoe. It returns that shoe's item id only if
            // the shoe is owned, and otherwise returns -1.
            RoleAttr attr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
            Item item = ItemManager.instance.GetItem(attr.shoesID);
            if (item.Count > 0)
            {
                return item.itemId;
            }
            else
            {
                //返回没有穿鞋的角色形象
                return -1;
            }
        }
    }

    public void Initialize()
    {
        LoadConfig();
    }

    // 读取配置
    private Dictionary<int, ShoesAttr> m_DicShoesAttr = new Dictionary<int, ShoesAttr>();
    private void LoadConfig()
    {
        List<ShoesAttr> configList = new List<ShoesAttr>();
        // The callback reruns LoadConfig when the loader reports the config with this name, so the
        // dictionary can be filled again later.
        FileUtil.loadConfig<List<ShoesAttr>>(SHOESCONFIGNAME, ref configList, OnLoadConfig);
        if (configList != null && configList.Count > 0)
        {            
            int len = configList.Count;
            // The count includes duplicate ids. Index-based code such as IsAllShoesUnLock and the
            // page dots rely on it matching the number of shoes.
            _ShoesCount = len;
            for (int i = 0; i < len; i++)
            {
                ShoesAttr config = configList[i];
                config.Init();
                // A later entry with the same item id replaces the earlier one. The dictionary is
                // never cleared, so a reload overwrites entries by id.
                if (m_DicShoesAttr.ContainsKey(config.itemId))
                {
                    m_DicShoesAttr[config.itemId] = config;
                }
                else
                {
                    m_DicShoesAttr.Add(config.itemId, new ShoesAttr());
                    m_DicShoesAttr[config.itemId] = config;
                }
            }
        }
        else
        {
            Debug.LogError("wrong");
        }
    }

    private void OnLoadConfig(string _name)
    {
        if (_name.CompareTo(SHOESCONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    public ShoesAttr GetShoesAttr(int _itemId)
    {
        if (m_DicShoesAttr.ContainsKey(_itemId))
        {
            return m_DicShoesAttr[_itemId];
        }
        else
        {
            Debug.LogError("wrong");
            return null;
        }
    }

	//所有鞋子是否解锁
	public bool IsAllShoesUnLock()
	{
        // Owning the all-shoes item counts as every shoe unlocked. Otherwise each id from 1500 to
        // 1500 + count - 1 must have a count above zero, and a count of zero returns true.
        if (ItemManager.instance.GetItem((int)PayItemID.ALLSHOES).Count > 0)
        {
            return true;
        }
        else
        {
            Item shoes;
            for (int i = 0; i < this.m_ShoesConut; i++)
            {
                shoes = ItemManager.instance.GetItem(1500 + i);
                if (shoes.Count <= 0)
                {
                    return false;
                }
            }
            return true;
        }
	}

    private bool isShoesNeedFirstShow
    {
        // The default of 1 means the first show is still pending on a fresh install.
        get { return PlayerPrefs.GetInt(PlayerPrefs_ShoesShowOnce, 1) == 1; }
        set { PlayerPrefs.SetInt(PlayerPrefs_ShoesShowOnce, value ? 1 : 0); }
    }
    /// <summary>
    /// 是否可以显示鞋子页面
    /// </summary>
    /// <returns></returns>
    public bool IsShoeCanShowOnce() 
    {
        // The game distance is floored before the comparison, so 9.9 becomes 9 and fails the
        // threshold of 10.
        int dis = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        bool isCanShow = false;
        if (dis >= shoesShowOnceDistance)
        {
            if (isShoesNeedFirstShow)
            {
                isCanShow = true;
            }
            else if (!IsCurRoleShoesShowed() && UnityEngine.Random.Range(0, 100) >= 30)
            {
                isCanShow = true;
            }
        }
        if (isCanShow)
        {
            // Showing clears the global first-show flag and marks the current role, so a later
            // call can only pass through the random branch for roles not yet marked.
            SetShoesShowed();
        }
        return isCanShow;
    }

    public bool IsCurRoleShoesShowed()
    {
        // The per-role key is the prefix followed by the role id, for example "shoes_show_once_3".
        return PlayerPrefs.GetInt(PlayerPrefs_ShoesShowOnce + RoleManager.instance.cur_RoleId, 0) == 1;
    }

    public void SetShoesShowed()
    {
        isShoesNeedFirstShow = false;
        SetCurRoleShoesShowed(true);
    }

    public void SetCurRoleShoesShowed(bool isShowed)
    {
        PlayerPrefs.SetInt(PlayerPrefs_ShoesShowOnce + RoleManager.instance.cur_RoleId, isShowed ? 1 : 0);
    }

    public GameObject GetShoesEffect(int _shoesId)
    {
        // Full item ids are turned into array indices, so 1502 becomes 2. Values below 1500 are
        // used as the index directly. The caller owns the new instance this returns.
        if (_shoesId >= 1500)
        {
            _shoesId -= 1500;
        }

        return Instantiate(objShoesEffects[_shoesId]);

    }
}
