/*
 * Shows the competition reward window: one row per tier from the reward manager, the player's own
 * rank, and the rewards that rank earns, along with a countdown and a collect button. Show places
 * the panel above the current top panel and calls ShowPage, which resets scrolling, rebuilds the
 * rows and fills the fixed set of self-reward nodes. OnCollection asks the SDK to collect, reads
 * the response as a tier and adds its items to the inventory. Rows created here are destroyed on
 * every rebuild and on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityRewardPanel : MonoBehaviour {
	
	const string Name = "ActivityRewardPanel";// 界面名称

	static UIActivityRewardPanel instance;
	
	public System.Collections.Generic.List<UIActivityRewardItemNode> selfRewardNodes;//用作显示的，有可能不是实际的数量
	
	public UILabel labMyRank;
	public UILabel labTime;
	public UILabel labButton;
	
	public GameObject nodeModel;
	public Transform DragPanel;
	public UIGrid grid;
	
	private GameObject[] rankItemList;
	
	private UIPanel panel;
	private SpringPanel sPane;//SpringPanel组件

	public UIActivityRewardTime timeClock;
	
	private CallBack_Void_B onCloseCallback;//当关闭界面时，回调

	/// <summary>
	/// Show depends on the instance set here, so the panel object must have been awakened before
	/// Show is called.
	/// </summary>
	void Awake() {
		instance = this;

		sPane = DragPanel.GetComponent<SpringPanel>();
		panel = DragPanel.GetComponent<UIPanel>();
	}

	public static void Show(CallBack_Void_B callback, int depth=0)
	{
		if(depth<=0){
			depth = UIManager.instance.GetTopPanelZ() + 100;//防止面板depth过低在后面
		}

		UIManager.instance.ShowPanel(Name, depth);
		instance.ShowPage(callback);
	}

	private void ShowPage(CallBack_Void_B callback)
	{
		onCloseCallback = callback;
		timeClock.Init();
		DragPanel.transform.localPosition = Vector3.zero;
		panel.transform.GetComponent<UIPanel>().clipOffset = Vector3.zero;
		DragPanel.GetComponent<SpringPanel>().target = Vector3.zero;

		// Removes rows from an earlier opening so that reopening does not stack duplicates.
		DestroyRankItem();

		var rankList=UIActivityRewardManager.Instance.GetAllRewards();
		// The countdown runs only when the player has rank data; otherwise it shows its
		// placeholder.
		timeClock.Show(UIActivityManager.Instance.GetSelfRankData()!=null);

		int size = rankList.Count;
		rankItemList = new GameObject[size];
		for (int i = 0; i < size; i++)
		{
			var item=rankList[i];
			GameObject obj = GameObject.Instantiate(nodeModel) as GameObject;
			rankItemList[i] = obj;

			obj.name = "reward_" + i;
			obj.SetActive(true);
			obj.transform.parent=grid.transform;
			obj.transform.localScale=Vector3.one;
			
			var uiNode=obj.GetComponent<UIActivityRewardItem>();
			uiNode.BindData(item);
		}

		grid.repositionNow = true;
		grid.Reposition();
		
		// Deactivating and reactivating re-runs the OnDisable and OnEnable handlers of the scroll
		// panel's components after the grid has been repositioned.
		DragPanel.gameObject.SetActive(false);
		DragPanel.gameObject.SetActive(true);

		var selfRank=UIActivityManager.Instance.GetSelfRankData();
		// Without rank data the rank becomes 99999999, which labMyRank shows as fixed text instead
		// of a number.
		int rank=selfRank!=null?selfRank.rank:99999999;
		var reward=UIActivityRewardManager.Instance.GetPrefectReward(rank);
		// Only as many nodes as both lists provide are filled; for example, 3 reward items and 4
		// nodes fill 3 nodes.
		int maxSize=Mathf.Min(reward.getRewardItems().Count,selfRewardNodes.Count);//需要找出最小一个
		int index;
		for(index=0;index<maxSize;index++){
			var item=reward.getRewardItems()[index];
			var node=selfRewardNodes[index];
			node.rlContent.SetActive(true);
			if(item.itemId<=0){//随机奖励
				node.spLogo.spriteName=ItemManager.instance.GetItem(ItemID.ITEM_RANDOM).spriteName;
				node.labCount.text = "-";
			}
			else{
				node.spLogo.spriteName=item.spriteName;
				node.labCount.text = "x"+item.Count;
			}
		}
		
		// reach is false only for EMPTY_REWARD, and in that case the leftover nodes show the
		// random-item placeholder; otherwise they are hidden. Because EMPTY_REWARD has no items,
		// an unmatched rank shows the placeholder on every node.
		bool reach=reward!=UIActivityRewardManager.Instance.EMPTY_REWARD;
		maxSize=selfRewardNodes.Count;
		for(;index<maxSize;index++){
			var node=selfRewardNodes[index];
			if(reach){
				node.rlContent.SetActive(false);
			}
			else{
				node.rlContent.SetActive(true);
				node.spLogo.spriteName=ItemManager.instance.GetItem(ItemID.ITEM_RANDOM).spriteName;
				node.labCount.text="-";
			}
		}
		labMyRank.text=rank==99999999?"暂无":""+rank;
	}
	
	/// <summary>
	/// Destroys each instantiated row and clears the array, so a second call does nothing.
	/// </summary>
	public void DestroyRankItem(){
		if(rankItemList!=null){
			for(int i=0;i<rankItemList.Length;i++){
				Destroy(rankItemList[i]);
			}
			rankItemList=null;
		}
	}
	
	public void ScorllDown()
	{
		// Moves the spring target back by two rows, clamps it at 0, and enables the spring so it
		// animates there.
		Vector3 tar = sPane.target - new Vector3(0, grid.cellHeight * 2, 0);
		if (tar.y < 0)
		{
			tar.y = 0;
		}
		sPane.target = tar;
		sPane.enabled = true;
	}
	
	public void ScrollUp()
	{
		Vector3 tar = sPane.target + new Vector3(0, grid.cellHeight * 2, 0);
		// The upper bound is the total row height minus the visible clip height; 10 rows of 100 in
		// a clip 400 high allow at most 600.
		int invis = (int)(grid.cellHeight * rankItemList.Length - panel.finalClipRegion.w);
		if (tar.y > invis)
		{
			tar.y = invis;
		}
		sPane.target = tar;
		sPane.enabled = true;
	}
	
	

	// 关闭
	public void OnClose()
	{
		// Rows are destroyed and the callback receives true before the timer listener is removed
		// and the panel is hidden.
		DestroyRankItem();

		if(onCloseCallback!=null){
			onCloseCallback(true);
		}

		timeClock.Hide();
		UIManager.instance.HidePanel(Name,false);
	}
	
	public void OnCollection(){
		if(UIActivityRewardManager.Instance.CanCollection){
			// Tells listeners that collection is closed before the request is sent.
			GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", 
			                                    new OnRewardCollectionTimeChanged(false));

			UIManager.instance.showAlertTip("请稍等");
			AldeniaManager.instance.aldeniaSDK.CollectionCompetitionReward(
				delegate(string result)
				{
					if (!String.IsNullOrEmpty(result))
					{
						var resultObj = MiniJSON.Json.Deserialize(result) as Dictionary<String, object>;
						if (resultObj == null) return;
		                
						if (resultObj.ContainsKey("getRewardTime"))
						{
							long nextTime = long.Parse(resultObj["getRewardTime"].ToString());
							// A negative getRewardTime ends the callback before any items are
							// granted.
							if (nextTime < 0)
							{
								return;
							}
						}
						// The response is read as a tier, so it must carry the id, num and reward
						// keys that Parse reads. Only items with positive ids are granted and
						// listed in the tip.
						var reward=UIActivityRewardManager.Parse(resultObj);
						string text="";
						var items=reward.getRewardItems();
						int size=items.Count;
						Item item;
						for(int index=0;index<size;index++){
							item=items[index];
							if(item.itemId>0){
								ItemManager.instance.AddItem(item.itemId,item.Count);
								text+=item.name+" x "+item.Count+"\n";
							}
						}
						
						if(!string.IsNullOrEmpty(text)){
							UIManager.instance.showAlertTip("恭喜你获得 "+text);
						}
					}
				});
		}
		else{
			UIManager.instance.showAlertTip("暂时不可领取");
		}
	}

	//查看名单
	public void ShowRank()
	{
		// Opens the rank list at a fixed depth with no close callback.
		UIActivityRankPanel.Show(null,2100);
	}

}
