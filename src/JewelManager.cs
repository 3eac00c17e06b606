/*
 * Tracks a collectible-jewel event: which jewel a run awards, how many of each the player holds,
 * and what prize a finished set buys. Awake sets the singleton and builds jewelItems and the local
 * reward pool from config. Initialize must then supply the host interface, because ResetLoginDay
 * and the daily checks ask it for today's date. Totals and daily counts live in PlayerPrefs as
 * MD5Code-encoded strings; jewel totals are keyed by the current ActivityID, while pearls and
 * daily counts are not. Server data parsed by ParseDate switches the reward pool from local config
 * to the server list and sets ActivityID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using MiniJSON;

public partial class JewelManager : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake; CheckIsResetDate, ResetTodaySelectCount and ResetLoginDay reach the
    /// host through instance.jewelImpl, so they need Awake to have run first.
    /// </summary>
    public static JewelManager instance=null;

	/// <summary>
	/// Config names passed to FileUtil.loadConfig; the upgrade callbacks compare the reported name
	/// against these to decide whether to reload.
	/// </summary>
	private const string CFG_NAME = "JewelCfg";
	private const string CFG_NAME_REWARD = "JewelRewardCfg";
    
    /// <summary>
    /// Suffix for the jewel-total PlayerPrefs keys; "0000" is used while no activity data has been
    /// parsed, and ParseDate replaces it with the server id.
    /// </summary>
    public string ActivityID="0000";
    public int MaxCoinCount = 10;
    public int MinCoinCount = 5;
    public int CoinCount;
    public int minPineAppleNew = 300;
    public int maxPineAppleNew = 320;
    public int PineAppleCountNew;
    public int minStrawBerryNew = 450;
    public int maxStrawBerryNew = 500;
    public int StrawBerryCountNew;
    public int minOrangeNew = 700;
    public int maxOrangeNew = 720;
    public int orangeCountNew;
    public int minPineapple = 300;
    public int maxPineapple = 320;
    public int PineappleCount;
    public int minBanana = 450;
    public int maxBanana = 500;
    public int BananaCount;
    public int minLollipop = 700;
    public int maxLollipop = 720;
    public int LollipopCount;

    public int minRedEnvelope = 100;
    public int maxRedEnvelope = 150;
    public int RedEnvelopeCount;

    /// <summary>
    /// Number of jewel kinds counted in GetDamandPearlCount: JewelType values 0 to 5, matched by
    /// index with demands.
    /// </summary>
    private const int typeCount = 6;

    [HideInInspector]
    public bool isOpenActivity=false;
    public bool isFromLackFragmentUI=false;

    public JewelInterface jewelImpl;
    public int redDemand=1;
    public int yellowDemand=1;
    public int blueDemand=1;
    public int greenDemand=1;
    public int cyanDemand=1;
    public int purpleDemand=1;
    public bool isShowJewelResultUI=false;

    /// <summary>
    /// Pearls charged for each jewel short of its demand in GetDamandPearlCount.
    /// </summary>
    int exchangeRate=10;
    /// <summary>
    /// Required count per jewel, indexed by JewelType value 0 to 5; read by the box checks and by
    /// DeductJewelAndPearl.
    /// </summary>
    public int[] demands = new int[]{1,1,1,1,1,1};

    /// <summary>
    /// Rebuilt from the JewelCfg rows in LoadCfg. GetRandomItem walks it in order and
    /// IsAvailableType indexes it by JewelType value, so row order must match the enum.
    /// </summary>
    public List<JewelItem> jewelItems = new List<JewelItem>();


    public List<JewelReward> jRewardItems = new List<JewelReward>();

    /// <summary>
    /// Reward pool loaded from JewelRewardCfg, used by GetRandomJewelRewardItem while
    /// isOpenActivity is false.
    /// </summary>
    public List<JewelReward> jRewardItemsFromLocal = new List<JewelReward>();


    public string[] imageUrls;
    public string[] fragmentRealNames;

    bool isFirstOpen;

    /// <summary>
    /// Jewels gained since the last reset, indexed by JewelType value; LoadCfg and
    /// resetGetJewelCount size it to jewelItems.Count.
    /// </summary>
    public int[] getJewelCount;
    [HideInInspector]
    public bool isFromResultUI;

    [HideInInspector]
    public bool isFirstGetJewel;
    /// <summary>
    /// Seven sprite names returned by index through GetJewelSpriteName, so valid indices are 0 to
    /// 6.
    /// </summary>
    string[] jewelSpriteNames = { "sjhd_1", "sjhd_2", "sjhd_3", "sjhd_4", "sjhd_5", "sjhd_6", "sjhd_7" };

    public JewelDate mData;

    public Texture JewelButtonTex;
    public Texture RewardTex;
    public Texture rewardShowTex;
    public Texture[] jewelTex;
    public RawImage mainUIJewelButtonTex;

    public string rewardInfoStr;

    #region get  name and spriteName
    /// <summary>
    /// Keyed by the id that GetItemSpriteName derives from a reward string; a derived id missing
    /// here makes the lookup throw KeyNotFoundException.
    /// </summary>
    Dictionary<int, string> spriteNames = new Dictionary<int, string>() { 
    {2 , "201406191623"},  //金币
    {3 , "201406191621"},  //钻石（银币）
    {9 , "pingguo"},  //苹果
    {10 , "fengmiguan"},   //蜂蜜
    {12 , "sjhd_7"},  //珍珠
    {18 , "201406192003"},  //圣诞树
    {19 , "201406191639"},  //西瓜
    {20 , "201406191638"},  //桃子
    {31 , "pet_fyh"},   //风翼白虎
    {32 , "pet_jxxm"},   //机械熊猫
    {33 , "pet_fyl"},   //福运青龙
    {34 , "pet_fth"},   //飞天小哈
    {35 , "pet_xts"},   //小天使
    {36 , "pet_xem"},   //小恶魔

    {37 , "pet_jytm"},   //金翼天马
    {38 , "pet_rzm"},   //忍者喵

    {41 , "toux_x2"},  //熊二

    {42 , "toux_sd"},  //圣诞熊
    {43 , "toux_swk"},  //美熊王
    {44 , "toux_xm"},  //功夫熊猫
    {45 , "toux_lxl"},  //李小熊

    {46 , "toux_yhy"},  //太空熊
    {47 , "toux_hd"}, //海盗熊
    {48 , "toux_gtq"},   //骑士熊

    {51 , "201406191640"},  //安全帽
    {52 , "201406191634"},  //吸铁石
    {53 , "201406191633"},  //开场飞行
    {54 , "201406231953"}  //双倍金币

    };

    /// <summary>
    /// Keyed the same way for GetRewardItemSpriteName; it holds fewer ids than spriteNames, so a
    /// reward that resolves elsewhere can still fail here.
    /// </summary>
    Dictionary<int, string> rewardSpriteNames = new Dictionary<int, string>() { 

        { 2, "sjhd_pic_3"}, //金币
        { 3, "sjhd_pic_5"}, //钻石
        { 9, "sjhd_pic_2"},   //苹果  
        { 10, "sjhd_pic_1"},   //蜂蜜
        { 18, "201406192003"},   //圣诞树
        { 19, "201406191639"},   //西瓜
        { 20, "201406191638"},   //桃子
        { 43, "sjhd_pic_6"},   //美味熊    
        { 44, "sjhd_pic_8"},   //功夫熊
        { 51, "sjhd_pic_10"},   //安全帽
        { 52, "sjhd_pic_11"},   //磁铁
        { 53, "sjhd_pic_13"},   //才
        { 54, "sjhd_pic_12"}    //金币兔         

    };
    /// <summary>
    /// Display names looked up by GetItemName with the same derived id.
    /// </summary>
    Dictionary<int, string> itemNames = new Dictionary<int, string>() { 

        {2 , "金币"},  //金币
        {3 , "钻石"},  //钻石（银币）
        {9 , "苹果"},  //苹果
        {10 , "蜂蜜"},   //蜂蜜
        {12 , "珍珠"},  //珍珠
        {18 , "201406192003"},  //圣诞树
        {19 , "西瓜"},  //西瓜
        {20 , "桃子"},  //桃子
        {31 , "风翼白虎"},   //风翼白虎
        {32 , "机械熊猫"},   //机械熊猫
        {33 , "福运青龙"},   //福运青龙
        {34 , "飞天小哈"},   //飞天小哈
        {35 , "小天使"},   //小天使
        {36 , "小恶魔"},   //小恶魔

        {37 , "金翼天马"},   //金翼天马
        {38 , "忍者喵"},   //忍者喵

        {40 , "熊大"}, //熊大

        {41 , "熊二"},  //熊二

        {42 , "圣诞熊"},  //圣诞熊
        {43 , "美熊王"},  //美熊王
        {44 , "功夫熊猫"},  //功夫熊猫
        {45 , "李小熊"},  //李小熊

        {46 , "太空熊"},  //太空熊
        {47 , "海盗熊"},  //海盗熊

        {51 , "安全帽"},  //安全帽
        {52 , "吸铁石"},  //吸铁石
        {53 , "开场飞行"},  //开场飞行
        {54 , "双倍金币"}  //双倍金币
    };
    #endregion

    /// <summary>
    /// Scratch value shared by the three lookup methods; each call overwrites it before use.
    /// </summary>
    int spriteID;

    /// <summary>
    /// After a successful ParseDate it holds the inner "data" object, not the whole response.
    /// </summary>
    Dictionary<string, object> json = null;
	
	/// <summary>
	/// Maps a reward string to its display name. The first underscore part picks the offset: "1_3"
	/// gives 3+50=53, "4_4" gives 44, "8_2" gives 32, and any other prefix is itself the id, so
	/// "2_1000" gives 2.
	/// </summary>
	public string GetItemName(string str)
	{
        
		string[] spID1 = str.Split('_');
		if (spID1[0] == "1")
		{
			spriteID = int.Parse(spID1[1]) +50;
		}
		else if (spID1[0] == "4")
		{
			spriteID = int.Parse(spID1[1]) + 40;
		}
		else if (spID1[0] == "8")
		{
			spriteID = int.Parse(spID1[1]) + 30;
		}
		else {
			spriteID = int.Parse(spID1[0]);
		}
		// Throws KeyNotFoundException when the derived id is not a key of itemNames.
		string name = itemNames[spriteID];
		return name;
	}

	/// <summary>
	/// Same id rule as GetItemName, resolved against spriteNames; "1_2" gives 52.
	/// </summary>
	public string GetItemSpriteName(string str)
	{
		string[] spID1 = str.Split('_');
		if (spID1[0] == "1")
		{
			spriteID = int.Parse(spID1[1]) +50;
		}
		else if (spID1[0] == "4")
		{
			spriteID = int.Parse(spID1[1]) + 40;
		}
		else if (spID1[0] == "8")
		{
			spriteID = int.Parse(spID1[1]) + 30;
		}
		else {
			spriteID = int.Parse(spID1[0]);
		}
		string spName = spriteNames[spriteID];
		return spName;
	}
	
	/// <summary>
	/// Same id rule again, resolved against the smaller rewardSpriteNames table.
	/// </summary>
	public string GetRewardItemSpriteName(string str)
	{
		string[] spID1 = str.Split('_');
		if (spID1[0] == "1")
		{
			spriteID = int.Parse(spID1[1]) +50;
		}
		else if (spID1[0] == "4")
		{
			spriteID = int.Parse(spID1[1]) + 40;
		}
		else if (spID1[0] == "8")
		{
			spriteID = int.Parse(spID1[1]) + 30;
		}
		else {
			spriteID = int.Parse(spID1[0]);
		}
		string spName = rewardSpriteNames[spriteID];
		return spName;
	}
	
	/// <summary>
	/// Reads the amount from the first comma-separated entry only. Prefix "4" or "8" counts as one
	/// item; otherwise the last underscore part is returned, so "2_1000,9_5" gives "1000".
	/// </summary>
	public string GetItemCount(string info)
	{
        
		string[] sp = info.Split(',');
		string[] spID1 = sp[0].Split('_');
		if (spID1[0] == "1")
		{
			string count = spID1[spID1.Length-1];
			return count;
		}
		else if (spID1[0] == "4")
		{	
			return "1";
		}
		else if (spID1[0] == "8")
		{	
			return "1";
		}
		else {
			string count = spID1[spID1.Length-1];
			return count;
		}
	}
    
	/// <summary>
	/// Runs before Initialize, so it only touches PlayerPrefs and config; nothing here calls
	/// jewelImpl.
	/// </summary>
	public void Awake() {
		instance = this;
        isOpenActivity=false;
        ActivityID="0000";
        Debug.Log("jewelmanager   Awake");

        // A missing key reads as 0, so a fresh install counts as a first open until
        // ResetTodaySelectCount stores 1.
        isFirstOpen = PlayerPrefs.GetInt("isFirstOpenEveryday", 0) == 0 ? true : false;
        isFirstGetJewel= PlayerPrefs.GetInt("isFirstGetJewel", 0) == 0 ? true : false;
        isFromLackFragmentUI=false;

        // LoadCfg fills jewelItems and sizes getJewelCount; LoadCfgR fills the local reward pool
        // used until server data arrives.
        LoadCfg();
		LoadCfgR();

        loginDay=PlayerPrefs.GetInt("NewLoginDayCount",0);
        EverydayTaskCount=PlayerPrefs.GetInt("EverydayTaskCompleteCount",0);
	}

    /// <summary>
    /// Must follow Awake; ResetLoginDay, through ResetTodaySelectCount, calls
    /// instance.jewelImpl.GetTodayDate, which needs the interface stored first.
    /// </summary>
    public void Initialize(JewelInterface inter) {
        jewelImpl = inter;
        Debug.Log("jewelmanager--------ResetLoginDay");
        ResetLoginDay();
    
    }

    /// <summary>
    /// Coroutine that fetches event data and hands the body to ParseDate; on a request error it
    /// falls back to no activity and the "0000" key suffix.
    /// </summary>
    IEnumerator GetJewelData() {
        Debug.Log("-----------------------ParseDate---------------------");
        string url ="http://collect.example:8100/game/getCollectionData?app_id=YOUR_APP_ID&channel_id=9999999&versionCode=10&opName=MM";

        WWW req = new WWW(url);
        yield return req;
        if (string.IsNullOrEmpty(req.error))
        {
            ParseDate(req.text);
        }
        else
        {
            isOpenActivity = false;
            ActivityID = "0000";
        }
    }
 
    /// <summary>
    /// Status "1" opens the activity and copies the data fields into a new JewelDate. Status "0"
    /// closes it, and any other status leaves the current state as it was.
    /// </summary>
    public void ParseDate(string data)
    {
        json = Json.Deserialize(data) as Dictionary<string, object>;
  
       // string.Concat turns the value into text whatever its JSON type, so a numeric 1 and a
       // string "1" both match.
       if (string.Concat(json["status"]) == "1") 
        {
            isOpenActivity=true;
            mData = new JewelDate();
            json = json["data"] as Dictionary<string, object>;
            mData.FragImageUrl= (string.Concat(json["images"]));
            mData.gameIconUrl= (string.Concat(json["game_icon"]));
            mData.iconUrl= (string.Concat(json["icon"]));
            mData.id= (string.Concat(json["id"]));
            mData.isAbel= (string.Concat(json["isable"]));
            mData.text= (string.Concat(json["text"]));
            mData.rewardImageUrl= (string.Concat(json["reward_image"]));
            mData.rewards= (string.Concat(json["reward"]));
            mData.fragmentNames=(string.Concat(json["fragment_name"]));

            // These parsers read mData, so they must run after the fields above are filled;
            // ActivityID changes only after they finish.
            ParseReward();
            ParseImageUrl();
            ParseFragementNames();
            ActivityID=mData.id;

            
            Debug.Log("----------------");
        }
        else
            if(string.Concat(json["status"])=="0")
            {
                Debug.Log("-----------------status=0----------------");
                isOpenActivity=false;
                ActivityID="0000";

                
            }
  
    }
    /// <summary>
    /// Loads JewelRewardCfg into jRewardItemsFromLocal and registers OnCfgUpgradeResultR for later
    /// config updates.
    /// </summary>
    void LoadCfgR()
	{
		
		FileUtil.loadConfig<List<JewelReward>>(CFG_NAME_REWARD, ref jRewardItemsFromLocal, OnCfgUpgradeResultR);
	}
	
	void OnCfgUpgradeResultR(string cfgName)
	{
		if (cfgName == CFG_NAME)
		{
			LoadCfgR();
		}
	}
    //远程解析图片，加载主玩法夺宝界面icon
    public void onImgLoaded(Texture tex)
    {
        // Needs mData, so it only works after ParseDate has built one.
        mData.gameIconTexture = tex;
    }
    public void FirstJImgLoaded(Texture tex)
    {
        // The six slot callbacks fill jewelTex by index, which GetJewelPic later reads by
        // JewelType value; jewelTex needs at least six slots.
        jewelTex[0]= tex;
    }
    public void SecJImgLoaded(Texture tex)
    {
        jewelTex[1] = tex;
    }
    public void ThirdJImgLoaded(Texture tex)
    {
        jewelTex[2] = tex;
    }
    public void FouthJImgLoaded(Texture tex)
    {
        jewelTex[3] = tex;
    }
    public void FifthJImgLoaded(Texture tex)
    {
        jewelTex[4] = tex;
    }
    public void SixthJImgLoaded(Texture tex)
    {
        jewelTex[5] = tex;
    }
    /// <summary>
    /// Also pushes the texture straight onto the main screen button, so mainUIJewelButtonTex must
    /// be assigned.
    /// </summary>
    public void JewelButtonImgLoaded(Texture tex)
    {
        JewelButtonTex = tex;
        mainUIJewelButtonTex.texture = tex;
    }

    /// <summary>
    /// The same texture serves both the reward image and the reward preview.
    /// </summary>
    public void RewardImgLoaded(Texture tex)
    {
        RewardTex = tex;
        rewardShowTex = tex;
    }

	#region  本地抽奖逻辑
	/// <summary>
	/// Reads JewelCfg into a temporary list and turns each row into a JewelItem, seeding its today
	/// count from PlayerPrefs.
	/// </summary>
	private void LoadCfg()
	{
		List<JewelItemFromList> aa = new List<JewelItemFromList>();
		FileUtil.loadConfig<List<JewelItemFromList>>(CFG_NAME, ref aa, OnCfgUpgradeResult);

        // With an empty config the previous jewelItems are kept, and getJewelCount is still
        // resized to their count.
        if (aa.Count > 0)
        {
            int m = aa.Count;
            jewelItems.Clear();
            for (int i = 0; i < m; i++)
            {
                JewelItem jewel = new JewelItem();
                jewel.mType = (JewelType)aa[i].id;

                jewel.mRate = aa[i].mRate;
                jewel.mLimit = aa[i].mLimit;
                jewel.mTodayCount = GetTodaySelectCount(jewel.mType);
                jewelItems.Add(jewel);
            }
            
        }
        // Resizing drops any counts gathered so far.
        getJewelCount = new int[jewelItems.Count];
	}

	void OnCfgUpgradeResult(string cfgName)
	{
		if (cfgName == CFG_NAME)
		{
			LoadCfg();
		}
	}
	
	/// <summary>
	/// Linear search by type; returns null when no config row has that type.
	/// </summary>
	JewelItem GetItemWithType(JewelType type)
	{
		for (int i = 0; i < jewelItems.Count; ++i)
		{
			if (jewelItems[i].mType == type)
				return jewelItems[i];
		}
		return null;
	}

	/// <summary>
	/// PEARL is stored under "Jewel"+type with no suffix, so pearls carry across activities. Every
	/// other type is keyed per activity; type 0 with order "0000" uses "Jewel00000".
	/// </summary>
	public void SetJewelValue(JewelType type, int value, string order="0000")
	{
        if (type == JewelType.PEARL)
        {
            PlayerPrefs.SetString("Jewel" + (int)type, MD5Code.Encode(value.ToString()));
        }
       
        else {
            string key = "Jewel" + (int)type + order;
            PlayerPrefs.SetString(key, MD5Code.Encode(value.ToString()));
        }
	}

    /// <summary>
    /// Decodes the stored value, or a default when the key is missing: 0 for PEARL, 1 for REDJEWEL
    /// and NONE, 3 for the other jewels. int.Parse throws if the decoded text is not a number.
    /// </summary>
    public int GetJewelValue(JewelType type, string order = "0000")
    {
        if (JewelType.PEARL == type)
        {
            return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Jewel" + (int)type,MD5Code.Encode("0"))));
        }
        else
        {
            string key = "Jewel" + (int)type + order;
            switch (type)
            {
                case JewelType.REDJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("1"))));

                case JewelType.YELLOWJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3"))));

                case JewelType.BLUEJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3"))));

                case JewelType.GREENJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3"))));

                case JewelType.CYANJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3"))));

                case JewelType.PURPLEJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3"))));

                default:
                case JewelType.NONE:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("1"))));

            }
        }
    }

	/// <summary>
	/// Read-modify-write on the current activity's total; a negative value lowers it with no floor.
	/// </summary>
	public void AddJewel(JewelType type, int value)
	{
		int final = GetJewelValue(type, ActivityID) + value;
        SetJewelValue(type, final,ActivityID);
	}

    /// <summary>
    /// 添加珍珠数量
    /// </summary>
    /// <param name="value">数量</param>
    public void AddPearl(int value)
    {
        int final = GetJewelValue(JewelType.PEARL, ActivityID) + value;
        SetJewelValue(JewelType.PEARL, final,ActivityID);
    }

	/// <summary>
	/// Adds a jewel picked up during a run if the daily limit allows, updating the stored total,
	/// today's count and the session tally; returns false when refused.
	/// </summary>
	public bool AddJewelInGame(JewelType type, int value = 1)
	{
        // The animation plays even for NONE and for refused pickups, since it comes before both
        // checks.
        jewelImpl.PlayJewelAni(type);


		if (type == JewelType.NONE)
			return false;

		JewelItem item = GetItemWithType(type);
		int todayCount = GetTodaySelectCount(type);
		// mLimit 0 means unlimited. Otherwise the whole amount must fit: limit 3 and today 2
		// passes for value 1 and fails for value 2.
		if (item.mLimit == 0 || item.mLimit - todayCount >= value)
        {
             
			isShowJewelResultUI = true;
			int final = GetJewelValue(type, ActivityID) + value;
            SetJewelValue(type, final, ActivityID);
			
			final = GetTodaySelectCount(type) + value;
			SetTodaySelectCount(type, final);
			// Indexed by JewelType value, so that value must be below jewelItems.Count.
			getJewelCount[(int)type]+=value;
			return true;
		}
        else
        {
            return false;
        }
	}

    /// <summary>
    /// 重置人获得的宝石数量
    /// </summary>
    public void resetGetJewelCount()
    {
        // Starts a new tally, sized as LoadCfg sizes it.
        getJewelCount = new int[jewelItems.Count];
    }

    public void IsGetAllTypeJewel()
    {
    }
	/// <summary>
	/// Daily counts use "TodayCount"+type with no activity suffix, so all activities share them.
	/// </summary>
	public void SetTodaySelectCount(JewelType type, int value)
	{
		PlayerPrefs.SetString("TodayCount" + (int)type,MD5Code.Encode(value.ToString()));
	}
	
	public int GetTodaySelectCount(JewelType type)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("TodayCount" + (int)type,MD5Code.Encode("0"))));
	}
	#endregion
	        
    /// <summary>
    /// Returns true when the stored day differs from today. On the same day it rewrites the value
    /// and returns false; a missing key defaults to today, so it also counts as the same day.
    /// </summary>
    private bool CheckIsResetDate()
    {
        int today = int.Parse(PlayerPrefs.GetString("EveryDayOfYear", instance.jewelImpl.GetTodayDate().ToString()));
        Debug.Log("GetTodayDate----------------------------------------------------------:" + instance.jewelImpl.GetTodayDate());
        Debug.Log("today-----------------------------------------------------------------:" + today);
        if(today==instance.jewelImpl.GetTodayDate())
		{
			PlayerPrefs.SetString("EveryDayOfYear",instance.jewelImpl.GetTodayDate().ToString());
			return false;
		}
        return true;
    }
	
	/// <summary>
	/// Clears the daily counts of the six jewels and pearls on the first open ever, or when the
	/// stored day is not today, and stores today as the new day.
	/// </summary>
	public void ResetTodaySelectCount()
	{
        if (isFirstOpen)
            Debug.Log("ResetTodaySelectCount   is first");
		// isFirstOpen is read only in Awake, so this branch repeats on every call in that session
		// even after the flag is stored.
		if (isFirstOpen)
		{
            PlayerPrefs.SetInt("isFirstOpenEveryday", 1);
			PlayerPrefs.SetString("EveryDayOfYear",instance.jewelImpl.GetTodayDate().ToString());
            SetTodaySelectCount(JewelType.GREENJEWEL, 0);
            SetTodaySelectCount(JewelType.PURPLEJEWEL, 0);
            SetTodaySelectCount(JewelType.BLUEJEWEL, 0);
            SetTodaySelectCount(JewelType.REDJEWEL, 0);
            SetTodaySelectCount(JewelType.YELLOWJEWEL, 0);
            SetTodaySelectCount(JewelType.CYANJEWEL, 0);
            SetTodaySelectCount(JewelType.PEARL, 0);
		}
		else
		{
            // Any different stored day, earlier or later, counts as a new day, e.g. stored 45 and
            // today 46.
            if (CheckIsResetDate())
            {
                Debug.Log("ResetTodaySelectCount   ---");
                PlayerPrefs.SetString("EveryDayOfYear", instance.jewelImpl.GetTodayDate().ToString());
                SetTodaySelectCount(JewelType.GREENJEWEL, 0);
                SetTodaySelectCount(JewelType.PURPLEJEWEL, 0);
                SetTodaySelectCount(JewelType.BLUEJEWEL, 0);
                SetTodaySelectCount(JewelType.REDJEWEL, 0);
                SetTodaySelectCount(JewelType.YELLOWJEWEL, 0);
                SetTodaySelectCount(JewelType.CYANJEWEL, 0);
                SetTodaySelectCount(JewelType.PEARL, 0);
            }
		}
	}
	
	
	

	/// <summary>
	/// True when at least one jewel is unlimited or under its daily limit; GetRandomItem checks
	/// this before looping.
	/// </summary>
	bool CheckJewelAvailable()
	{
		for (int i = 0; i < jewelItems.Count; ++i)
		{
			if (jewelItems[i].mLimit == 0)
			{
				return true;
			}
			else
			{
				if (jewelItems[i].mLimit > GetTodaySelectCount(jewelItems[i].mType))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Picks a jewel by weighted roll, with mRate values acting as percent weights. When the chosen
	/// jewel has reached its daily limit the roll is repeated, and NONE is returned only when no
	/// jewel is available at all.
	/// </summary>
	public JewelType GetRandomItem()
	{
		if (!CheckJewelAvailable())
		{
			return JewelType.NONE;
		}
		
		JewelType type = JewelType.BLUEJEWEL;
		
		bool bFind = false;
		while (!bFind)
		{
			
			int cout = jewelItems.Count;
			JewelItem itemTmp;
			// Float roll from 0 to 100 inclusive, compared with running sums of mRate.
			float randomfloat = UnityEngine.Random.Range(0f,100f);
			float cout_change=0;
			//使用排除法来随机宝石的类型
			int todayCout=0;
			for (int i = 0; i < cout; ++i)
			{
				itemTmp = jewelItems[i];
				//使用randomfloat来做比较，随机后可能需要重复的，会报错！！
				cout_change+=itemTmp.mRate;
				// The first item whose running sum reaches the roll wins. Rates 20, 30 and 50 with
				// roll 35 give sums 20 then 50, so the second item is chosen. A roll above the
				// total leaves bFind false and rolls again.
				if (randomfloat<=cout_change)
				{
					int limit = itemTmp.mLimit;
					todayCout = GetTodaySelectCount(itemTmp.mType);
					// Limit 0 means no daily limit.
					if (limit == 0 || limit > todayCout)
					{
						bFind = true;
						
						type = itemTmp.mType;
						break;
					}
					else
					{
                        //用false的话，让其继续random一次
						bFind = false;
                        //第randomfloat数个宝石的数量已经达到了上限，则直接跳出循环，让其再randomfloat
                        break;
					}
				}
			}
		}
		
		return type;
	}
    
    /// <summary>
    /// Pearl price for the missing jewels. With demands of 1 each, one jewel at 0 and the rest at 1
    /// or more, 1 missing times exchangeRate 10 gives 10 pearls.
    /// </summary>
    public int GetDamandPearlCount()
    {
        int count = 0;
        for (int i = 0; i <typeCount ; i++)
        {
            int haveCount = GetJewelValue((JewelType)i ,ActivityID);
            if (haveCount < demands[i])
            {
                count += demands[i] - haveCount;
            }
        }
        return count * exchangeRate;
    }

    /// <summary>
    /// True when the stored pearls cover GetDamandPearlCount; a zero demand passes even with no
    /// pearls.
    /// </summary>
    public bool IsAvailableBox()
    {
        int demandCount = GetDamandPearlCount();
        int havePearlCount = GetJewelValue(JewelType.PEARL);
        if (havePearlCount >= demandCount)
            return true;
        return false;
    }

    /// <summary>
    /// True only when each of the six jewels meets its demand, with no pearls involved.
    /// </summary>
    public bool IsAvailebleBoxWithJewel()
    {
        for (int i = 0; i < 6; ++i )
        {
            int haveCount = GetJewelValue((JewelType)i, ActivityID);
            if (haveCount < demands[i])
            {
                return false;                
            }
        }
        return true;
    }


    /// <summary>
    /// Removes one set of demanded jewels, floored at zero, then removes pearlCount pearls, also
    /// floored, and reports the pearl use to the host when any was spent.
    /// </summary>
    public void DeductJewelAndPearl(int pearlCount = 0)
    {
        for (int i = 0; i < 6; i++)
        {
            int result =  GetJewelValue((JewelType)i, ActivityID) - demands[i];
            if (result < 0)
                result = 0;
            SetJewelValue((JewelType)i, result, ActivityID);
        }

        int pearlResult = GetJewelValue(JewelType.PEARL) - pearlCount;
        if (pearlResult < 0)
            pearlResult = 0;
        SetJewelValue(JewelType.PEARL, pearlResult , ActivityID);

        //拼装宝石盒用掉的珍珠从这儿再发一次(新消费打点新增的需求)
        if (pearlCount != 0)
        {//CostLogSendController
            //(int itemId, int count, int type, int costType, int specialCode)
            jewelImpl.SendCostLog(700, pearlCount, 5, 0, 700);
        }
    }

    /// <summary>
    /// Draws a reward string from the server pool when the activity is open and from local config
    /// otherwise. Returns "" if the pool is empty or the roll is above the rates' total.
    /// </summary>
    public string GetRandomJewelRewardItem()
    {
        List<JewelReward> jrewardItems;
        if (isOpenActivity)
            jrewardItems = jRewardItems;
        else
            jrewardItems = jRewardItemsFromLocal;
        string Reward = "";
        int count = jrewardItems.Count;
        // This is the int overload of Random.Range, so the roll is a whole number from 0 to 99.
        // Rates 30, 50 and 20 with roll 40 give sums 30 then 80, picking the second entry.
        float randomfloat = UnityEngine.Random.Range(0, 100);
        float cout_change = 0;
        for (int i = 0; i < count; ++i)
        {
            cout_change = cout_change + jrewardItems[i].rate;
            if (randomfloat <= cout_change)
            {
                Reward = jrewardItems[i].rewardInfo;
                break;
            }
        }

        return Reward;
    }

    /// <summary>
    /// Index must be 0 to 6.
    /// </summary>
    public string GetJewelSpriteName(int i)
    {
        return jewelSpriteNames[i];
    }
    /// <summary>
    /// Splits mData.rewards on ';'. Entries 1 to 4 give the four task rewards, using the part
    /// before '|', and entry 0 is skipped. Every entry from 5 on is a pool item "reward|rate"; rate
    /// 0 items are dropped, and the list is appended to, not cleared.
    /// </summary>
    public void ParseReward()
    {
        taskRewardInfo = new string[4];
        string info = mData.rewards;
        string[] TaskReward = info.Split(';');
        for (int i = 0; i < 4; i++)
        {
            // Needs at least five ';' entries.
            string[] task = TaskReward[i + 1].Split('|');
            taskRewardInfo[i] = task[0];
        }
        for (int i = 5; i < TaskReward.Length; i++)
        {
            JewelReward j = new JewelReward();
            string[] sInfo = TaskReward[i].Split('|');
            j.rewardInfo = sInfo[0];
            j.rate = float.Parse(sInfo[1]);
            if (j.rate != 0)
                jRewardItems.Add(j);

        }
    }

    public void ParseImageUrl()
    {
        imageUrls = mData.FragImageUrl.Split(',');
    }

    public void ParseFragementNames()
    {
        fragmentRealNames=mData.fragmentNames.Split(',');
    }

    /// <summary>
    /// Builds "id_red_yellow_blue_green_cyan_purple" for the current activity. With no parsed data
    /// it uses "0000", and fresh prefs give "0000_1_3_3_3_3_3" from the read defaults.
    /// </summary>
    public string GetJewelStringData()
    {
        if (null == mData)
        {
           return "0000_" + GetJewelValue(JewelType.REDJEWEL, "0000") + "_"
            + GetJewelValue(JewelType.YELLOWJEWEL, "0000") + "_"
            + GetJewelValue(JewelType.BLUEJEWEL, "0000") + "_"
            + GetJewelValue(JewelType.GREENJEWEL, "0000") + "_"
            + GetJewelValue(JewelType.CYANJEWEL, "0000") + "_"
            + GetJewelValue(JewelType.PURPLEJEWEL, "0000");
        }
        else
        {
            return mData.id +"_"+ GetJewelValue(JewelType.REDJEWEL, ActivityID) + "_"
            + GetJewelValue(JewelType.YELLOWJEWEL, ActivityID) + "_"
            + GetJewelValue(JewelType.BLUEJEWEL, ActivityID) + "_"
            + GetJewelValue(JewelType.GREENJEWEL, ActivityID) + "_"
            + GetJewelValue(JewelType.CYANJEWEL, ActivityID) + "_"
            + GetJewelValue(JewelType.PURPLEJEWEL, ActivityID);
        }
    }
    
    /// <summary>
    /// Indexed by JewelType value; the slot callbacks fill these textures.
    /// </summary>
    public Texture GetJewelPic(JewelType type)
    {
        return jewelTex[(int)type];
    }

    public int loginDay=0;
    
    public int dayOfYear = 0;
    
    public bool isCompleteTodayTask = false;
    /// <summary>
    /// 获得第几天的资源改为5天
    /// </summary>
    public void ResetLoginDay()
    {
        // Must run after Initialize. ResetTodaySelectCount runs first, so the daily counts are
        // cleared on a new day before the streak is checked.
        ResetTodaySelectCount();
        int today = instance.jewelImpl.GetTodayDate();
        dayOfYear=PlayerPrefs.GetInt("LastDayOfYear", today);
        // LastDayOfYear defaults to today when missing, giving a gap of 0.
        int dayOfYearNum=Mathf.Abs(dayOfYear-today);
        if(dayOfYearNum>=2)
        {
            PlayerPrefs.SetInt("NewLoginDayCount", 0);
        }
        loginDay = PlayerPrefs.GetInt("NewLoginDayCount", 0);
        EverydayTaskCount = PlayerPrefs.GetInt("EverydayTaskCompleteCount", 0);
		// With stored day 100, today 101, streak 2 and the task flag set, the streak becomes 3 and
		// the flag is cleared. A gap of 2 or more has already reset the streak to 0, which this
		// check raises to 1.
		if (loginDay == 0 ||(dayOfYearNum == 1 && PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1))
		{
			loginDay++;
			PlayerPrefs.SetInt("NewLoginDayCount", loginDay);
			PlayerPrefs.SetInt("isCompleteTodayTask", 0);
		}
		// The streak is capped at 5 and the cap is saved.
		if (loginDay > 5)
		{
			loginDay = 5;
			PlayerPrefs.SetInt("NewLoginDayCount", loginDay);
		}
        isCompleteTodayTask = PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1 ? true : false;
    }
    int EverydayTaskCount=0;
    /// <summary>
    /// Counts up from the field, which Awake and ResetLoginDay load from PlayerPrefs.
    /// </summary>
    public void AddCompleteCount()
    {
        EverydayTaskCount++;
        PlayerPrefs.SetInt("EverydayTaskCompleteCount", EverydayTaskCount);
    }
    /// <summary>
    /// Reloads from PlayerPrefs and reports at most 30, while the stored count itself is not
    /// capped.
    /// </summary>
    public int EveryDayTaskCompleteCount()
    {
        EverydayTaskCount = PlayerPrefs.GetInt("EverydayTaskCompleteCount", 0);
        if (EverydayTaskCount > 30) return 30;
        return EverydayTaskCount;
    }
    /// <summary>
    /// Indexes jewelItems by JewelType value, so config row order must follow the enum; mLimit 0
    /// means unlimited.
    /// </summary>
    public bool IsAvailableType(JewelType pType)
    {

        if (jewelItems[(int)pType].mLimit == 0)
        {
            return true;
        }
        else
        {
            int todayCout = GetTodaySelectCount(pType);
            return todayCout<jewelItems[(int)pType].mLimit;
        }
    }

    public void Start() { }


    public string[] taskRewardInfo;

    /// <summary>
    /// 判断是否完成宝石收集
    /// </summary>
    /// <returns></returns>
    public bool IsCompleteTask()
    {
        // True only when each of the six jewels was collected exactly once today; a second pickup
        // of any one makes it false.
        for (int i = 0; i < 6; i++)
        {
            int todayGetCount =  GetTodaySelectCount((JewelType)i);
            if (todayGetCount != 1)
                return false;
		}
		return true;
    }
}

/// <summary>
/// One JewelCfg row; LoadCfg casts id to JewelType.
/// </summary>
public class JewelItemFromList
{
    public int id;
    public float mRate;
    public int mLimit;
}

/// <summary>
/// mTodayCount is a snapshot taken in LoadCfg, while the limit checks read PlayerPrefs instead.
/// </summary>
public class JewelItem
{
    public JewelType mType;
    public float mRate;
    public int mLimit;
    public int mTodayCount;
}


/// <summary>
/// rate is a percentage weight against the 0 to 99 roll in GetRandomJewelRewardItem.
/// </summary>
public class JewelReward
{
    

    public float rate;
    public string rewardInfo;
}

/// <summary>
/// Event data built by ParseDate, with every server field kept as text.
/// </summary>
public class JewelDate
{
    public string id = "";
    public string title = "";
    public string rewardImageUrl = "";
    public string FragImageUrl = "";

	public string fragmentNames;

	public string rewards = "";
    public string iconUrl="";
    public string gameIconUrl = "";
	public string text="";

	public string isAbel = "";


	/// <summary>
	/// 获得的图片
	/// </summary>
    public Texture gameIconTexture;
}

/// <summary>
/// Global game mode and state held in static fields; the pre* fields start at None and Pause.
/// </summary>
public class Master : MonoBehaviour
{
    public static GameMode gameMode = GameMode.NormalRun;
    public static GameMode preGameMode = GameMode.None;
    public static GameState gameState = GameState.Pause;
    public static GameState preGameState = GameState.Pause;
}
