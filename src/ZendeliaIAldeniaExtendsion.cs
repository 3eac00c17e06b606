/*
 * Extends the SDK wrapper with calls into its Android Java class: fetching recharge info, beat
 * rate, rankings and PK sign-up; submitting scores; opening a rank view; and matching the channel
 * ID against fixed codes. Each request stores the caller's callback in a static slot on
 * ZendeliaAldeniaCallBack and passes the name of the handler that the reply must reach, so the two
 * must be kept in step. In the editor, several calls skip the SDK and either answer with fixed
 * values or load sample data straight into ChallengeManager. Many network calls return early and
 * call nothing back when the SDK reports no internet.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ZendeliaIAldeniaExtendsion
{
	public static void getRechangeInfo(this AldeniaSDK aldenia,string phone,int imgId ,int imgCount, System.Action<string> callback)
	{
		if(!aldenia.IsHaveInternet)
			return;
		
		// Replaces any earlier recharge callback; the Java call sends two empty strings plus the
		// handler name, so the reply arrives at onGotRechargeInfo.
		ZendeliaAldeniaCallBack.OnGotRechangeInfoDataCallback=callback;
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
		if (jc != null) {
			jc.CallStatic("rechargeGoodsT",new object[]{"","","onGotRechargeInfo"});
		}
	}

	public static void GetPlayerBeatRat(this AldeniaSDK aldenia,int score, System.Action<string> callback)
	{
		if(!aldenia.IsHaveInternet)
			return;

		// In the editor the callback fires at once with a fixed reply and is never stored.
		if (Application.isEditor) {
			callback("100_100");
			return;
		}
		
		// "OnGotPlayerBeatRat" must match the handler name on ZendeliaAldeniaCallBack, because
		// the SDK replies by that name.
		ZendeliaAldeniaCallBack.OnGotBeatRatCallback=callback;
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
		if (jc != null) {
			// The score is sent to the SDK as a string.
			jc.CallStatic ("getRateT", new object[]{score.ToString(),"OnGotPlayerBeatRat" });
		}
	}

    /// <summary>
    /// Returns true only on an exact match with one of three fixed channel codes; getChannelID must
    /// not return null, because CompareTo is called on its result.
    /// </summary>
    public static bool IsUCChannel(this AldeniaSDK aldenia)
    {
        string _channelId = aldenia.getChannelID();

        if (_channelId.CompareTo("0000066") == 0 || _channelId.CompareTo("0002494") == 0
            || _channelId.CompareTo("0001091") == 0){ //UC
            return true;
        }

        return false;
    }


    /// <summary>
    /// Same check as IsUCChannel, against a single code.
    /// </summary>
    public static bool IsAliChannel(this AldeniaSDK aldenia)
    {
        string _channelId = aldenia.getChannelID();
        if (_channelId.CompareTo("0002490") == 0)
        { //Ali
            return true;
        }

        return false;
    }


    /// <summary>
    /// Same check, against two codes.
    /// </summary>
    public static bool IsOppoChannel(this AldeniaSDK aldenia)
    {
        string _channelId = aldenia.getChannelID();
        if (_channelId.CompareTo("0001142") == 0 || _channelId.CompareTo("0002275") == 0)
        { //oppo
            return true;
        }

        return false;
    }

    /// <summary>
    /// In the editor, registers the callback and fills ChallengeManager directly with a sample user
    /// list, then calls refreshAfterGetBaominData; the callback is not invoked on that path. On a
    /// device, the callback is stored before the internet check, and the SDK replies to
    /// onGetChallengeRankData.
    /// </summary>
    public static void GetChallengeRank(this AldeniaSDK aldenia,string type,System.Action<string> _callBack)
	{
		if (Application.isEditor) {
			ZendeliaAldeniaCallBack.onGetChallengeRank=_callBack;
			//status：1： 正常， 2： 未开始， 3： 已结束
			string _data = "{'data':{'gid':2,'myrank':{'score':300,'rank':4},'time':300,'rank':[{'score':'2500','uid':'56834063','nickname':'玩家_8e5z','rank':1},{'score':'1500','uid':-2000,'nickname':'玩家_n5p4','rank':2},{'score':'1000','uid':'56825783','nickname':'玩家_eyrb','rank':3},{'score':'300','uid':'56825783','nickname':'玩家_eyda2rb','rank':4},{'score':'140','uid':'56825783','nickname':'玩家_eyd3a2rb','rank':5}]},'status':1}";

			// The sample end time is fixed at 24080.
			ChallengeManager.instance.overTime = 24080;
			// type must parse as an integer or int.Parse throws FormatException; the same value
			// sets both the current and the server sign type.
			ChallengeManager.instance.m_ChallengeType = (ChallengeType)int.Parse(type);
			ChallengeManager.instance.serverSignType = (ChallengeType)int.Parse(type);

			bool getMyGroup = false;
			int minGroup=0;
			string groupId="";

			groupId = 270 + "";
			//我自己的信息
			ChallengeManager.instance.mChallengeUserInfo = new ChallengeUserInfo ();
			ChallengeManager.instance.mChallengeUserInfo.mySelf = true;
			ChallengeManager.instance.mChallengeUserInfo.nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName",""));
			ChallengeManager.instance.mChallengeUserInfo.score = 5000 + "";
			// Rank 1 makes the loop below mark entry 0 as the player's own.
			ChallengeManager.instance.mChallengeUserInfo.rank = 1;

			if (ChallengeManager.instance.mChallengeUserInfo.rank == 1)
				getMyGroup = true;

			//我的周围的和前3名PK的对手信息
			ChallengeManager.instance.rankChallengeUsersInfo = null;
			// A fresh four-slot array replaces the previous list on each call.
			ChallengeManager.instance.rankChallengeUsersInfo = new ChallengeUserInfo[4];

			// Builds four entries with ranks 1 to 4 and scores falling by 500 from 5500, so i = 3
			// gives 5500 - 1500 = 4000; user IDs rise by 2 from a fixed base and are never
			// negative.
			for (int i = 0; i < 4; i++) {
				ChallengeUserInfo playerInfo = new ChallengeUserInfo ();
				playerInfo.userId = (35807813 + i * 2) + "";

				// Entry 2 takes the stored nickname, while mySelf goes to whichever entry's rank
				// matches the player's, here entry 0.
				if (i == 2) {
					playerInfo.nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName",""));
				} else
					playerInfo.nickName = "nickname" + i;

				playerInfo.score = (5500 - 500 * i) + "";
				playerInfo.rank = i + 1;
				if (ChallengeManager.instance.mChallengeUserInfo != null) {
					if (ChallengeManager.instance.mChallengeUserInfo.rank == playerInfo.rank)
						playerInfo.mySelf = true;
				}
				ChallengeManager.instance.rankChallengeUsersInfo [i] = playerInfo;

				if (int.Parse (playerInfo.userId) < 0)
					minGroup = int.Parse (playerInfo.userId);
			}

			// Runs last, after the end time, sign types and both user records are in place.
			ChallengeManager.instance.refreshAfterGetBaominData();
		}
		else {
			ZendeliaAldeniaCallBack.onGetChallengeRank=_callBack;
			if(!aldenia.IsHaveInternet) {
				return;
			}
			AndroidJavaClass jc = aldenia.GetSDKJavaClass();
			jc.CallStatic("getScoreListT",new object[]{type,"onGetChallengeRankData"});
		}
	}

	/// <summary>
	/// Floors the run's distance, time and base score (12.9 becomes 12), calls six setters in turn
	/// and then uploadRankDataT with an empty argument. The dead-road value is always -1, and this
	/// method makes no internet check.
	/// </summary>
	public static void submitScore (this AldeniaSDK aldenia,int score) {
        int distance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        int time = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetRunTime());
        int _gameScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());


        Debug.LogError("do submitScore = " + score);
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
		if (jc != null) {
            jc.CallStatic("setGameScore", new object[] { score });
            jc.CallStatic("setGameTime", new object[] { time });
            jc.CallStatic("setGameDistance", new object[] { distance });
            jc.CallStatic("setGameDeadRoadName", new object[] { -1 });
            jc.CallStatic("setGameOtherScore", new object[] { AdditionManager.instance.ScoreTotalCalculation() });
            jc.CallStatic("setGameBaseScore", new object[] { _gameScore});
            jc.CallStatic("uploadRankDataT", new object[] { "" });
		}
	}


	/// <summary>
	/// Concatenates a JSON object in which all four values are quoted strings; for example, type 1,
	/// match 5, group 270 and score 800 give
	/// {"type":"1","machId":"5","groupId":"270","score":"800"}. The values are inserted without
	/// escaping, so they must contain no quotes.
	/// </summary>
	public static void submitChallengeScore (this AldeniaSDK aldenia,int score) {
		if(!aldenia.IsHaveInternet) {
			return;
		}
		// In the editor nothing is sent, and this check comes after the internet check.
		if (Application.isEditor) 
			return;
		string s = "{\"type\":\"" + (int)ChallengeManager.instance.m_ChallengeType +
			"\",\"machId\":\"" + ChallengeManager.instance.LastMatchId +
			"\",\"groupId\":\"" + ChallengeManager.groupId +
			"\",\"score\":\"" + score + "\"}";
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
        jc.CallStatic("addPkScoreT",new object[]{s,""});


        Debug.LogError("do submitChallengeScore ,s = "+s);
	}


	public static void submitAIScore (this AldeniaSDK aldenia,string data) {
		if(!aldenia.IsHaveInternet) {
			return;
		}
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
		// A null payload is sent as an empty string.
		jc.CallStatic("addScoreByMcT",new object[]{data??"",""});
	}

	public static void PKSingleBaomin(this AldeniaSDK aldenia,string type,System.Action<string> _callBack)
	{
		// Only the Windows editor takes the sample path; other editors and devices call the SDK.
		// The sample path sets a negative group ID and the enemy's info and never calls the
		// callback, while the device path stores the callback only after the internet check.
		if(Application.platform == RuntimePlatform.WindowsEditor){
			ChallengeManager.groupId = -1845;
			ChallengeManager.instance.singleEnemyPKInfo.nickName = "玩家_qx01";
			ChallengeManager.instance.singleEnemyPKInfo.score = 500;
			ChallengeManager.instance.singleEnemyPKInfo.imageIndex = 2;
		}else{
			if(!aldenia.IsHaveInternet) {
				return;
			}
			ZendeliaAldeniaCallBack.onGetSinglePKBaoming=_callBack;
			AndroidJavaClass jc = aldenia.GetSDKJavaClass();
			jc.CallStatic("pkBaominT",new object[]{type,"onGetSinglePKBaomingData"});
		}
	}

	public static void PKBaoming(this AldeniaSDK aldenia,string type,System.Action<string> _callBack)
	{
		// Same platform split as PKSingleBaomin. The sample path resembles GetChallengeRank's but
		// sets only serverSignType, a server group of 270 and the player at rank 3.
		if(Application.platform == RuntimePlatform.WindowsEditor){

            string _data = "{'rank':[{'uid':'35807813','nickname':'fggbbg','rank':1,'score':'10241'},{'uid':'61138706','nickname':'玩家_a101','rank':2,'score':'7775'},{'uid':'61139106','nickname':'gvbvvb','rank':3,'score':'7041'},{'uid':'61137838','nickname':'刚才光学工','rank':4,'score':'5285'},{'uid':'61140972','nickname':'玩家_a102','rank':5,'score':'2137'},{'uid':'61140308','nickname':'玩家_a103','rank':6,'score':'1237'},{'uid':'61103124','nickname':'吖！','rank':7,'score':'824'},{'uid':'61138840','nickname':'197659','rank':8,'score':'477'},{'uid':'2378764','nickname':'abcd','rank':9,'score':'300'}],'myrank':{'rank':9,'score':300},'gid':270,'time':24080,'status':1,'type':\""+type+"\",'baomin':{'groupId':270,'machId':123456}}";
			//status：1： 正常， 2： 未开始， 3： 已结束
			
			ChallengeManager.instance.overTime = 24080;
			ChallengeManager.instance.serverSignType = (ChallengeType)int.Parse(type);
			
			bool getMyGroup = false;
			int minGroup=0;
			string groupId="";

			groupId = 270 + "";
			//我自己的信息
			ChallengeManager.instance.mChallengeUserInfo = new ChallengeUserInfo ();
			ChallengeManager.instance.mChallengeUserInfo.mySelf = true;
			ChallengeManager.instance.mChallengeUserInfo.nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName",""));
			ChallengeManager.instance.mChallengeUserInfo.score = 1000 + "";
			// Rank 3 makes the loop mark entry 2 as mySelf, and that is also the entry that takes
			// the stored nickname.
			ChallengeManager.instance.mChallengeUserInfo.rank = 3;
			
			if (ChallengeManager.instance.mChallengeUserInfo.rank == 1)
				getMyGroup = true;
			
			ChallengeManager.instance.severGroupId = 270;
			//我的周围的和前3名PK的对手信息
			ChallengeManager.instance.rankChallengeUsersInfo = null;
			ChallengeManager.instance.rankChallengeUsersInfo = new ChallengeUserInfo[4];

			for (int i = 0; i < 4; i++) {
				ChallengeUserInfo playerInfo = new ChallengeUserInfo ();
				playerInfo.userId = (35807813 + i * 2) + "";
				
				if (i == 2) {
					playerInfo.nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName",""));
				} else
					playerInfo.nickName = "nickname" + i;
				
				// Scores run 2500, 2000, 1500 and 1000.
				playerInfo.score = (2500 - 500 * i) + "";
				playerInfo.rank = i + 1;
				if (ChallengeManager.instance.mChallengeUserInfo != null) {
					if (ChallengeManager.instance.mChallengeUserInfo.rank == playerInfo.rank)
						playerInfo.mySelf = true;
				}
				ChallengeManager.instance.rankChallengeUsersInfo [i] = playerInfo;
				
				if (int.Parse (playerInfo.userId) < 0)
					minGroup = int.Parse (playerInfo.userId);
			}

			ChallengeManager.instance.refreshAfterGetBaominData();
		}else{
			Debug.LogError("do PKBaoming");
			if(!aldenia.IsHaveInternet) {
				return;
			}
			Debug.LogError("do PKBaoming  2");
			ZendeliaAldeniaCallBack.onGetPKBaomingCallBack=_callBack;
			AndroidJavaClass jc = aldenia.GetSDKJavaClass();
			// Uses the same Java method as PKSingleBaomin; only the handler name differs, and it
			// decides which callback slot receives the reply.
			jc.CallStatic("pkBaominT",new object[]{type,"onGetPKBaomingData"});
		}
	}

	public static void ToGetGameRank(this AldeniaSDK aldenia,int type,System.Action<string> _callBack) {
		if (Application.isEditor) {
			ZendeliaAldeniaCallBack.OnGameRankCallBack=_callBack;
			// Needs an active object named SDKLinkUI with a component that has onGotRankInfoData;
			// GameObject.Find returns null when there is no such object, and the SendMessage call
			// then throws.
			GameObject.Find("SDKLinkUI").SendMessage("onGotRankInfoData",getRankStr_editor);
		}
		else {
			Debug.LogError("do ToGetGameRank");
			if(!aldenia.IsHaveInternet) {
				return;
			}
			ZendeliaAldeniaCallBack.OnGameRankCallBack=_callBack;
			AndroidJavaClass jc = aldenia.GetSDKJavaClass();
			Debug.LogError("do ToGetGameRank 2");
			 jc.CallStatic("getAddRankT",new object[]{""+type,"onGotRankInfoData"});//0-标准模式排名，1-无敌模式排名 2-限时模式排名
		}
	}

    public static void OpenScoreRank(this AldeniaSDK aldenia)
    {
        string ticketStr = "";
        string type = "pkscore";
        string id = "";

        // ticketStr starts empty, so getTicketStr always fills it.
        if (ticketStr == "")
            ticketStr = getTicketStr();

        Debug.Log("linkType:" + type);
        // This uses PaymentManager's internet flag rather than aldenia.IsHaveInternet. Owned
        // goods are reported right after the rank view opens.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("无网络连接！");
        }
        else
        {
            AndroidJavaClass jc = aldenia.GetSDKJavaClass();
            // Sends the ticket string and a JSON snapshot built with the link type pkscore and an
            // empty id.
            jc.CallStatic("oldRank", new object[] { ticketStr, getParamJson(type, id) });
            myGoods(aldenia);
        }
    }


    /// <summary>
    /// Joins three ticket counts as key_count pairs, keyed by the value passed to GetTicket; counts
    /// of 2, 0 and 1 give 5_2,15_0,30_1.
    /// </summary>
    private static string getTicketStr()
    {
        string say = "";
        int ticket5 = ItemDropMgr.GetTicket(5);
        int ticket15 = ItemDropMgr.GetTicket(15);
        int ticket30 = ItemDropMgr.GetTicket(30);
        say =  "5_" + ticket5 + ",15_" + ticket15 + ",30_" + ticket30;
       
        return say;
    }
    
	public static void myGoods (this AldeniaSDK aldenia)
    {
        // Keys 1 to 4 hold the coin count and the three ticket counts, and each actList entry then
        // adds its own value as a key with its activity count. Dictionary.Add throws
        // ArgumentException if an actList value is 1 to 4 or appears twice, since keys must be
        // unique.
        Dictionary<string, object> DIC = new Dictionary<string, object>();
        DIC.Add("1",ItemManager.instance.GetItem(ItemID.Coin).Count+"");
        DIC.Add("2", ItemDropMgr.GetTicket(5) + "");
        DIC.Add("3", ItemDropMgr.GetTicket(15) + "");
        DIC.Add("4", ItemDropMgr.GetTicket(30) + "");
        for (int j = 0; j < ItemDropMgr.actList.Length; j++)
        {
            DIC.Add(ItemDropMgr.actList[j]+"", ItemDropMgr.GetActivity(ItemDropMgr.actList[j])+"");
        }
        // All values are strings, so MiniJSON serializes each of them as a quoted JSON string.
        string data = MiniJSON.Json.Serialize(DIC); 
		AndroidJavaClass jc = aldenia.GetSDKJavaClass();
		jc.CallStatic("myGoodsT",new object[]{data,""});
	}
	
	
	/// <summary>
	/// The defaults apply only when a caller omits the arguments; OpenScoreRank passes pkscore and
	/// an empty id.
	/// </summary>
	private static string getParamJson(string linkType="normal",string actId="") {
		string statisticalStr = "";
		string chIType5 = "1_" + ItemManager.instance.GetItem(ItemID.Coin).Count;
		string chIType6 = "2_" + ItemManager.instance.GetItem(ItemID.Health).Count;
		string chIType7 = "3_" + ItemDropMgr.GetFoodHoney();
		string chIType8 = "4_" + ItemDropMgr.GetFoodApple();
		string chIType9 = "5_" + RoleManager.instance.GetOwnRoleCount();
		string chIType10 = "6_" + PetManager.instance.GetOwnPetCount ();
		string chIType11 = "7_" + (VipManager.instance.IsVip ()?1:0);
		string chIType12 = "8_" + ItemManager.instance.GetItem(20).Count;
		string chIType13 = "9_" + ItemManager.instance.GetItem(3).Count;
		string chIType14 = "10_" + ItemManager.instance.GetItem(4).Count;
		string chIType15 = "11_" + ItemManager.instance.GetItem(8).Count;

		string jewelStr = JewelManager.instance.GetJewelStringData ();
		// Joins eleven index_value pairs numbered 1 to 11, such as 1_350,2_4, in a fixed order.
		statisticalStr = chIType5 + ","+ chIType6 + ","+ chIType7 + ","+ chIType8
			+ ","+ chIType9 + ","+ chIType10 + ","+ chIType11 + ","+ chIType12+ ","+ chIType13+ ","+ chIType14+ ","+ chIType15;
		Debug.Log("statisticalStr: "+statisticalStr);
		// Builds the JSON by hand with every value quoted as a string; jewelStr and statisticalStr
		// go in unescaped, and sceneCount is always 0.
		string jsonStr = "{\"distance\":\"" + RankManager.instance.highestDistance
			+ "\",\"ownEggCount\":\"" + PetManager.instance.GetOwnPetCount()
			+ "\",\"dayCharge\":\"" + PaymentManager.instance.getChargePriceCountForToday()
			+ "\",\"score\":\"" +RankManager.instance.highestScore
			+ "\",\"dropCount\":\"" + ItemDropMgr.GetActivity(0)
			+ "\",\"statisticalStr\":\"" + statisticalStr
			+ "\",\"totalPrice\":\"" + PaymentManager.instance.getChargeCount()
			+ "\",\"linkType\":\"" + linkType
			+ "\",\"roleCount\":\"" + RoleManager.instance.GetOwnRoleCount()
			+ "\",\"id\":\"" + actId
			+ "\",\"jewelCount\":\"" + jewelStr
			+ "\",\"sceneCount\":\"" +0+"\"}";//兼容旧版本 暂时没作用


		return jsonStr;
	}

	/// <summary>
	/// Sample rank reply, used only by the editor path of ToGetGameRank.
	/// </summary>
	private static string getRankStr_editor = "{'data':{'myrank':{'score':'7542','nickname':'Sun','rank':1,'time':'20140113'},'images':['http://rank.example:8100/images/rocks_rank/52788764f08f3.png','http://rank.example:8100/images/rocks_rank/5278879e82742.png','http://rank.example:8100/images/rocks_rank/516e55b68baad.png'],'time':449619,'rank':[{'score':7542,'uid':3877268,'nickname':'Sun','rank':1},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':3},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':4},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2},{'score':1200,'uid':2378764,'nickname':'玩家_vp24','rank':2}],'time_str':'124时53分39秒','reward':{'card':{'msg':'恭喜你获得幸运大奖','rank':1},'time':'2014-01-13 16:43:36','game':{'goods':'9_5','gold':300}}},'status':1}";
}
