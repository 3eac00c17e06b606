/*
 * Holds the competition's rank-tiered reward table and the countdown until the next reward can be
 * collected. Tiers are loaded from a local config at construction and reloaded when that config
 * changes. Server data passed to OnGotServerRewardData replaces them, and Init turns each tier's
 * comma-separated reward string into items. GetPrefectReward maps a rank to the first tier that
 * covers it, with EMPTY_REWARD as the fallback. Setting NextRewardTime fixes an absolute collect
 * time and broadcasts whether collection is open, and CanCollection later recomputes that against
 * the clock.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/**
 * 
 * 竞技场奖励信息
 * 
 **/
[System.Serializable]
public class ActivityRewardItem
{
	public int id=0;
	/// <summary>
	/// Together with toRank this forms an inclusive rank range tested by GetPrefectReward; Parse
	/// sets both ends equal when the server gives a single rank.
	/// </summary>
	public int fromRank=0;
	public int toRank=10;
    /// <summary>
    /// Comma-separated entries of the form itemId_count, read by Init.
    /// </summary>
    public string rewardItemStrs = "";
	
    /// <summary>
    /// Filled only by Init, which appends without clearing.
    /// </summary>
    private List<Item> rewardItems = new List<Item>();

    public ActivityRewardItem()
    {

    }

    public List<Item> getRewardItems()
    {
        return rewardItems;
    }

    /// <summary>
    /// Splits rewardItemStrs on ',' and each entry on '_', then clones an item for every entry
    /// whose id and count both parse above zero. For "101_2,102_5" it adds item 101 x2 and item 102
    /// x5. An entry such as "" or "7" has no second part, so tempStrs[1] throws and the empty catch
    /// skips only that entry. A failed TryParse leaves 0, which also skips the entry.
    /// </summary>
    public void Init()
    {
        string[] sa = rewardItemStrs.Split(',');
        int len = sa.Length;
        int itemId = -1, count = 0;
        for (int i = 0; i < len; i++)
        {
            try
            {
                Item item = null;
                string temp = sa[i];
                string[] tempStrs = temp.Split('_');
                int.TryParse(tempStrs[0], out itemId);
                int.TryParse(tempStrs[1], out count);
                if (itemId > 0 && count > 0)
                {
                    // A null clone is dropped by the check below.
                    item = ItemManager.instance.CloneItem(itemId, count);
                }
                if (item != null)
                {
                    rewardItems.Add(item);
                }
            }
            catch
            {
            }
        }
    }

}

public class UIActivityRewardManager
{
    private const string ActivityRewardCfgName="ActivityRewardCfg";
    private static UIActivityRewardManager instance = null;
	/// <summary>
	/// Absolute moment when collection opens. It stays DateTime.MinValue until NextRewardTime is
	/// first set, so CanCollection reports true before any server time arrives.
	/// </summary>
	private DateTime canGetRewardTime;
	private List<ActivityRewardItem> rewards = new List<ActivityRewardItem>();
	/// <summary>
	/// Returned when no tier covers a rank. Its -1 ids fail Init's positive check, so its item list
	/// stays empty. The panel compares against this exact instance to detect an unmatched rank.
	/// </summary>
	public  ActivityRewardItem EMPTY_REWARD=new ActivityRewardItem{ id=-1, fromRank=1, toRank=99999, rewardItemStrs="-1_-1,-1_-1,-1_-1,-1_-1"};
	
	
	/// <summary>
	/// Seconds until collection, as last reported; a negative value makes CanCollection false
	/// whatever the clock says.
	/// </summary>
	private long getRewardTime=0;

    private UIActivityRewardManager()
    {
        // EMPTY_REWARD already exists from its field initializer, so only its items still need
        // building here.
        LoadCfg();
		EMPTY_REWARD.Init();
    }

    public static UIActivityRewardManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIActivityRewardManager();
            }
            return instance;
        }
    }

    public void Initialize()
    {
       
    }

	/// <summary>
	/// Replaces the tiers only when the payload has at least one entry, so a null or empty list
	/// keeps the current tiers. Each entry must be a dictionary carrying the keys Parse reads.
	/// </summary>
	public void OnGotServerRewardData(List<object> datas){
		if(datas != null)
		{
			int size = datas.Count;
			if (size > 0)
			{
				rewards.Clear();
			}
			for (int i = 0; i < size; i++)
			{
				var rewardObj = datas[i] as Dictionary<String, object>;
				var reward=Parse(rewardObj);
				rewards.Add(reward);
			}
		}
	}
	
	/// <summary>
	/// Builds a tier from a dictionary with the keys id, num and reward. A num of "1-10" gives
	/// ranks 1 to 10, while "5" gives 5 to 5. Each reward string is appended with a trailing comma,
	/// so ["101_2","102_1"] becomes "101_2,102_1,", and Init skips the final empty entry.
	/// </summary>
	public static ActivityRewardItem Parse(Dictionary<String, object> rewardObj){
		var reward=new ActivityRewardItem();
		reward.id=int.Parse(rewardObj["id"].ToString() );
		String numText= rewardObj["num"].ToString();
		String[] nums=numText.Split(new char[]{'-'});
		if(nums.Length>1){
			reward.fromRank=int.Parse( nums[0]);
			reward.toRank=int.Parse( nums[1]);
		}
		else{
			reward.fromRank=reward.toRank=int.Parse( nums[0]);
		}
		
		List<object> texts = rewardObj["reward"] as List<object>;
		int size=texts.Count;
		for(int i=0;i<size;i++){
			reward.rewardItemStrs=reward.rewardItemStrs+texts[i].ToString()+",";
		}
		
		reward.Init();
		
		return reward;
	}
	
    /// <summary>
    /// Registers OnCfgUpdated so that later config changes reload the tiers. Tiers are replaced
    /// only when the config yields at least one entry, and each entry is initialised before it is
    /// stored.
    /// </summary>
    private void LoadCfg()
    {
      List<ActivityRewardItem> cfgList=new List<ActivityRewardItem> ();
		FileUtil.loadConfig<List<ActivityRewardItem>>(ActivityRewardCfgName, ref cfgList, OnCfgUpdated,false);
		if(cfgList!=null && cfgList.Count>0){
			rewards.Clear();
			int size=cfgList.Count;
			for(int i=0;i<size;i++){
				var reward=cfgList[i];
				reward.Init();
				rewards.Add(reward);
			}
		}
    }

    private void OnCfgUpdated(string cfgName)
    {
        if (cfgName == ActivityRewardCfgName)
        {
            LoadCfg();
        }
    }
	
	/// <summary>
	/// Scans the tiers in list order and returns the first whose inclusive range holds rank. With
	/// tiers 1-3 then 4-10, a rank of 7 gets the second; overlapping tiers resolve to the earlier
	/// one.
	/// </summary>
	public ActivityRewardItem GetPrefectReward(int rank){
		int size=rewards.Count;
		for(int i=0;i<size;i++){
			var item= rewards[i];
			if(item.fromRank<=rank && item.toRank>=rank){
				return item;
			}
		}
		
		return EMPTY_REWARD;
	}

    /// <summary>
    /// Returns the live list, so anything a caller changes in it affects later lookups.
    /// </summary>
    public List<ActivityRewardItem> GetAllRewards()
    {
        return rewards;
    }

    public long NextRewardTime
    {
        get
        {
            return getRewardTime;
        }
        // Converts the seconds into an absolute time counted from now, so 3600 opens collection an
        // hour later. It then broadcasts the resulting CanCollection to listeners such as the
        // countdown label.
        set
        {
            getRewardTime = value;
            canGetRewardTime = DateTime.Now.AddSeconds(value);
            GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", new OnRewardCollectionTimeChanged(CanCollection));
        }
    }

    public DateTime GetCanRewadTime()
    {
        return canGetRewardTime;
    }

	/// <summary>
	/// Kept in player storage. The getter falls back to the current time when nothing is stored or
	/// the text fails to parse. The setter writes year-month-day hour:minute:second without zero
	/// padding, so a minute of 5 is stored as "5".
	/// </summary>
	public DateTime LastCollectionTime
    {
        get
        {
			String timeText = PlayerUtils.GetString("last_reward_refresh_time","");
			DateTime last=System.DateTime.Now;
			if(!System.String.IsNullOrEmpty(timeText)){
				DateTime time=last;
				try
				{
				    time=System.DateTime.Parse(timeText);
				}
				catch(System.Exception)
				{
				    time=System.DateTime.Now;
				}
				last=time;
			}
			
			return last;
        }
        set
        {
			String timeText="";
			int year=value.Year,month=value.Month,day=value.Day,hour=value.Hour,minute=value.Minute,second=value.Second;
			timeText=year+"-"+month+"-"+day+" "+hour+":"+minute+":"+second;
            PlayerUtils.Save("last_reward_refresh_time", timeText);
        }
    }

    /// <summary>
    /// False while the reported seconds are negative; otherwise true once the current time has
    /// reached the stored collect time, including the exact moment.
    /// </summary>
    public bool CanCollection {
        get {
            if (NextRewardTime < 0)
            {
                return false;
            }

            TimeSpan timeS = instance.GetCanRewadTime().Subtract(DateTime.Now);

            return timeS.TotalSeconds <= 0;
        }
    }

    /// <summary>
    /// Writes a config file of four tiers holding only default values (id 0, ranks 0 to 10, no
    /// reward text) under the name LoadCfg reads.
    /// </summary>
    public static void CreateDefaultAcitivityRewardCfg()
    {
        List<ActivityRewardItem> prefabsList = new List<ActivityRewardItem>();

        prefabsList.Add(new ActivityRewardItem());
        prefabsList.Add(new ActivityRewardItem());

        prefabsList.Add(new ActivityRewardItem());
        prefabsList.Add(new ActivityRewardItem());
        

        FileUtil.writeConfigToFile<List<ActivityRewardItem>>(ActivityRewardCfgName, prefabsList, false);
    }
}
