/*
 * Loads pet attribute config into a dictionary keyed by item id, then serves per-pet data and
 * persists per-pet progress (honey use, apple use, hatch state, hatch start time, equipped pet)
 * through PlayerUtils under keys built from a slot number. The slot is the item id minus 31 plus
 * one, so item 31 is slot 1. Initialize must run before GetPetAttribute or PetCount return useful
 * data. Changing the equipped pet saves it and dispatches a shared change event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宠物管理类
/// </summary>
public partial class PetManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last PetManager to wake becomes the one every caller reaches.
    /// </summary>
    public static PetManager instance;

    public static int m_PetEquipLevel = 2;
    private Dictionary<int, PetAttr> m_DicPetAttr = new Dictionary<int, PetAttr>();
    /// <summary>
    /// Also used by OnLoadConfig to ignore reload notices for other config names.
    /// </summary>
    private const string PETCONFIGNAME = "PetAttrConfig";
    /// <summary>
    /// 宠物数量（包括了宠物蛋）
    /// </summary>
    private int m_PetCount = 0;

    //宠物变更事件
    private OnPetEquipChangeEvent mEquipChangeEvent = new OnPetEquipChangeEvent(-1, -1);
    private Item m_PetItem;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    public void Initialize()
    {
        LoadConfig();
    }

    /// <summary>
    /// 加载配置文件
    /// </summary>
    private void LoadConfig()
    {
        PetAttr petAttr;
        int len;
        List<PetAttr> listPetAttr = new List<PetAttr>();
        // OnLoadConfig is passed as the callback, so a matching notice runs this whole load again
        // and rebuilds the dictionary.
        FileUtil.loadConfig<List<PetAttr>>(PETCONFIGNAME, ref listPetAttr, OnLoadConfig, false);
        if (null != listPetAttr && listPetAttr.Count > 0)
        {
            len = listPetAttr.Count;
            m_DicPetAttr.Clear();
            for (int i = 0; i < len; i++)
            {
                petAttr = listPetAttr[i];
                petAttr.Init();
                // Dictionary.Add throws on a duplicate itemId within the config; entries from an
                // earlier load are cleared above.
                m_DicPetAttr.Add(petAttr.itemId, petAttr);
            }
            // PetCount comes from the list length; GetOwnPetCount scans that many ids starting at
            // 31.
            m_PetCount = len;
        }
        else
        {
            // On a null or empty list the dictionary and count keep whatever the last good load
            // left.
            Debug.LogError("wrong");
        }
    }

    /// <summary>
    /// 配置文件发生变化时事件
    /// </summary>
    /// <param name="_name"></param>
    private void OnLoadConfig(string _name)
    {
        // Only a notice for PETCONFIGNAME triggers a reload.
        if (_name.CompareTo(PETCONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    /// <summary>
    /// 获取宠物数据
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public PetAttr GetPetAttribute(int _petId)
    {
        // Ids below 31 are treated as zero-based indexes: 0 becomes 31 and 5 becomes 36; ids of 31
        // and above are used unchanged.
        if (_petId < 31)
        {
            _petId += 31;
        }
        //  容错处理，以防传进来的参数不正确
        if (m_DicPetAttr.ContainsKey(_petId))
        {
            return m_DicPetAttr[_petId];
        }
        // An unknown id logs an error and returns null, so callers must check the result.
        Debug.LogError("wrong");
        return null;
    }

    public int cur_PetId
    {
        get
        {
            // -100 marks "not loaded yet"; the first read pulls the saved id, or -1 if none was
            // saved.
            if (_curPetId == -100)
            {
                _curPetId = PlayerUtils.GetInt("CUR_PET_ID", -1);
            }
            return _curPetId;
        }
        set
        {
            if (cur_PetId != value)
            {
                mEquipChangeEvent.curPetId = value;
                // prePetId must be read before _curPetId is assigned below, or it would equal the
                // new id. The same event object is filled again on every change.
                mEquipChangeEvent.prePetId = cur_PetId;
                _curPetId = value;
                PlayerUtils.Save("CUR_PET_ID", value);
                GameEventDispatcher.dispatcherEvent("OnPetEquipChangeEvent", mEquipChangeEvent);
            }
        }
    }
    /// <summary>
    /// Static, so the cached id is shared by all PetManager instances.
    /// </summary>
    private static int _curPetId = -100;

    /// <summary>
    /// 获取魔法蜜使用数
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public int GetPetHatchHoneyNum(int _petId)
    {
        int Pet_Id = 0;
        // Example: id 33 gives slot 3. Ids below 31 keep slot 0, so they all share the key
        // "HatchHoneyUsed0".
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }

        return PlayerUtils.GetInt("HatchHoneyUsed" + Pet_Id, 0);
    }

    /// <summary>
    /// 保存魔法蜜使用数
    /// </summary>
    /// <param name="_petId"></param>
    /// <param name="_count"></param>
    public void SavePetHatchHoneyNum(int _petId, int _count)
    {
        int Pet_Id = 0;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }

        PlayerUtils.Save("HatchHoneyUsed" + Pet_Id, _count);
    }

    /// <summary>
    /// 获取苹果MAX等级需要的数量
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public int GetPetUpgradeAppleNum(int _petId)
    {
        int Pet_Id = 0;
        Item petItem = ItemManager.instance.GetItem(_petId);
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }

        // The slot and the item's current level are appended as text: item 32 at level 3 reads
        // "UpGradeAppleUsed23". A level change therefore starts a fresh count.
        return PlayerUtils.GetInt("UpGradeAppleUsed" + Pet_Id + petItem.Level, 0);
    }

    public void SavePetUpgradeAppleNum(int _petId, int _count)
    {
        int Pet_Id = 0;
        Item petItem = ItemManager.instance.GetItem(_petId);
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }
        PlayerUtils.Save("UpGradeAppleUsed" + Pet_Id + petItem.Level, _count);
    }

    /// <summary>
    /// 获取孵化状态(用于兼容以前的版本)
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public HatchState GetPetHatchStateForOldVersion(int _petId)
    {
        // Unlike the honey methods, ids below 31 fall back to slot 1 here.
        int Pet_Id = 1;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }
        m_PetItem = ItemManager.instance.GetItem(_petId);

        // Logs the decoded stage-two hatching flag and honey count before the state is worked out.
        Debug.LogError(
            "Is2Hatching =" + int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatching" + Pet_Id, MD5Code.Encode("0")))) +
            "  HatchHoneyUsed =" + int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed" + Pet_Id, MD5Code.Encode("0")))));

        // The checks run from most to least advanced stage and the first match wins. "Level" and
        // "IsCollected" are read at slot plus one, while the other keys use the slot itself.
        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Level" + (Pet_Id + 1), MD5Code.Encode("0")))) > 0 || //孵化之后升级过  
              int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatched" + Pet_Id, MD5Code.Encode("0")))) == 1)//的都是孵化完成的
        {
            return HatchState.确认孵化完成升级阶段;
        }

        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2Hatched" + Pet_Id, MD5Code.Encode("0")))) == 0 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2HatchEnd" + Pet_Id, MD5Code.Encode("0")))) == 1)
        {
            return HatchState.孵化第二阶段完成未确认;
        }

        // The honey condition holds for any non-negative count, so this branch depends on the
        // stage-two end flag and the stage-one hatched flag.
        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed" + Pet_Id, MD5Code.Encode("0")))) >= 0 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is2HatchEnd" + Pet_Id, MD5Code.Encode("0")))) == 0 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatched" + Pet_Id, MD5Code.Encode("0")))) == 1)
        {
            return HatchState.正在孵化第二阶段;
        }

        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatched" + Pet_Id, MD5Code.Encode("0")))) == 0 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1HatchEnd" + Pet_Id, MD5Code.Encode("0")))) == 1)
        {
            return HatchState.孵化第一阶段完成未确认;
        }

        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatching" + Pet_Id, MD5Code.Encode("0")))) == 1 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1HatchEnd" + Pet_Id, MD5Code.Encode("0")))) == 0)
        {
            return HatchState.正在孵化第一阶段;
        }

        if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Is1Hatching" + Pet_Id, MD5Code.Encode("0")))) == 0 &&
            int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected" + (Pet_Id + 1), MD5Code.Encode("0")))) > 0)
        {
            return HatchState.已购买未开始孵化;
        }

        // When no pattern matches, the error is logged and the bought-but-not-started state is
        // returned.
        Debug.LogError("wrong");
        return HatchState.已购买未开始孵化;
    }

    /// <summary>
    /// 保存宠物孵化状态
    /// </summary>
    /// <param name="_petId"></param>
    /// <param name="_state"></param>
    public void SavePetHatchState(int _petId, HatchState _state)
    {
        int Pet_Id = 1;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }
        // Stored as the enum's integer value; GetPetHatchState casts it back.
        PlayerUtils.Save("PET_HATCH_STATE" + Pet_Id, (int)_state);
    }

    /// <summary>
    /// 获取孵化状态
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public HatchState GetPetHatchState(int _petId)
    {
        int Pet_Id = 1;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }

        Item i = ItemManager.instance.GetItem(_petId);
        // With nothing saved, an owned item (Count above 0) reads as state 0 and an unowned one as
        // -1.
        return (HatchState)PlayerUtils.GetInt("PET_HATCH_STATE" + Pet_Id, i.Count > 0 ? 0 : -1);
    }

    /// <summary>
    /// 保存开始孵化时间
    /// </summary>
    /// <param name="_petId"></param>
    public void SavePetStartHatchTime(int _petId)
    {
        int Pet_Id = 0;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }
        DateTime dt = DateTime.Now;
        // DateTime.ToString() with no format writes the current culture's general pattern, down to
        // whole seconds.
        PlayerUtils.Save("PET_HATCH_START" + Pet_Id, dt.ToString());
    }

    /// <summary>
    /// 获取开始孵化的日期
    /// </summary>
    /// <param name="_petId"></param>
    /// <returns></returns>
    public DateTime GetPetStartHatchTime(int _petId)
    {
        int Pet_Id = 0;
        if (_petId >= 31)
        {
            Pet_Id = _petId - 31 + 1;
        }

        // With no saved start, the current time is returned, so elapsed hatch time reads as zero.
        string dateTime = PlayerUtils.GetString("PET_HATCH_START" + Pet_Id, DateTime.Now.ToString());
        DateTime dt = Convert.ToDateTime(dateTime);
        return dt;
    }

    public GameObject CreatePet()
    {
        return null;
    }

    /// <summary>
    /// 获取拥有的宠物数量，不包含蛋
    /// </summary>
    /// <returns></returns>
    public int GetOwnPetCount()
    {
        // Counts ids 31 through 31 + PetCount - 1 whose item Count is above 0.
        int ind = 0;
        Item i;
        for (int k = 0; k < PetCount; k++)
        {
            i = ItemManager.instance.GetItem(k + 31);
            if (i.Count > 0)
            {
                ind += 1;
            }
        }
        return ind;
    }

    public int PetCount
    {
        get
        {
            return m_PetCount;
        }
    }
}

/// <summary>
/// Serializable lets Unity show this pair of UI references inside an inspector field of another
/// component.
/// </summary>
[System.Serializable]
public class PageNode
{
    /// <summary>
    /// 背景图片
    /// </summary>
    public Image imgBG;
    /// <summary>
    /// 页码
    /// </summary>
    public Text textPageNum;
}
