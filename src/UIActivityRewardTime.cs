/*
 * Drives the countdown label for the next competition reward. Show switches the countdown on or
 * off, registers a single listener, requests the server's next reward time into the manager's
 * NextRewardTime, and refreshes the reach flags. On every frame UpdateTime formats the seconds
 * left until the manager's collect time. Once that reaches zero it requests the time again and
 * broadcasts that collection is open. Hide removes the listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityRewardTime : MonoBehaviour {

    /// <summary>
    /// When false the label shows "- -" in place of a countdown; Init clears it before each
    /// opening.
    /// </summary>
    bool hasData = false;
	UILabel labTime;

	long tempIntVal1,tempIntVal2;
	DateTime lastCollectTime;
	string tempTime;
	long day, hour, mini, sen;


    public void Init()
    {
        hasData = false;
    }

	void Awake() {
		labTime = GetComponent<UILabel>();
	}
	
	/// <summary>
	/// While this is set, UpdateTime leaves the label unchanged.
	/// </summary>
	bool lockTime=false;
	bool isTimeReach = false;

    /// <summary>
    /// Keeps repeated Show calls from registering the same listener twice; Hide resets it.
    /// </summary>
    private bool hasListener=false;

	public void Show(bool show) {

        hasData = show;
		if(!hasListener){
			GameEventDispatcher.addListener("OnRewardCollectionTimeChanged", OnRewardCollectionTimeChangedEvent);
			hasListener=true;
		}
		GetEndTime();
		ResetRewardTime();
	}

	public void Hide(){
		GameEventDispatcher.removeListener("OnRewardCollectionTimeChanged", OnRewardCollectionTimeChangedEvent);
		hasListener=false;
	}

	private void ResetRewardTime()
	{
		if (UIActivityRewardManager.Instance.CanCollection)
		{
			isTimeReach = true;
		}
		else
		{
			lockTime = false;
			isTimeReach = false;
		}
	}

	void Update() {
		UpdateTime();
	}

	void UpdateTime() {
		if (hasData)
		{
            if (lockTime)
            {
                return;
            }
            DateTime nowTime = System.DateTime.Now;
            TimeSpan timeS = UIActivityRewardManager.Instance.GetCanRewadTime().Subtract(DateTime.Now);
            tempIntVal1 = (long)timeS.TotalSeconds;

            // Past the collect time the count is held at 0 and the end time is requested again.
            if (tempIntVal1 < 0)
            {
                tempIntVal1 = 0;
                GetEndTime();
            }

            tempIsTimeReach = tempIntVal1 <= 0;

            // Splits the seconds into days, hours, minutes and leftover seconds; 90061 gives 1
            // day, 1 hour, 1 minute and 1 second.
            day = tempIntVal1 / (24 * 60 * 60);
            tempIntVal1 -= day * (24 * 60 * 60);
            hour = tempIntVal1 / (60 * 60);
            tempIntVal1 -= hour * (60 * 60);
            mini = tempIntVal1 / 60;
            tempIntVal1 -= mini * 60;

            // With a day or an hour left, the label shows days, hours and minutes, so 90061
            // becomes 01天01时01分. Otherwise it shows hours, minutes and seconds, so 125 becomes
            // 00时02分05秒.
            if (day + hour > 0)
            {
                tempTime = (day >= 10 ? "" + day : "0" + day) + "天" + (hour >= 10 ? "" + hour : "0" + hour) + "时" + (mini >= 10 ? "" + mini : "0" + mini) + "分";
            }
            else
            {
                tempTime = (hour > 10 ? "" + hour : "0" + hour) + "时" + (mini >= 10 ? "" + mini : "0" + mini) + "分" + (tempIntVal1 >= 10 ? "" + tempIntVal1 : "0" + tempIntVal1) + "秒";
            }

            labTime.text = tempTime;

            if (tempIsTimeReach)
            {
                GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", new OnRewardCollectionTimeChanged(true));
            }
		}
		else
		{
            labTime.text = "- -";
		}

	}

	bool tempIsTimeReach = false;
	void GetEndTime()
	{
        // Sends the SDK collect request and keeps only getRewardTime, storing it as
        // NextRewardTime. That setter recomputes the collect time and broadcasts the new state.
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
					UIActivityRewardManager.Instance.NextRewardTime = nextTime;
				}
			}	
		});
	}

    private void OnRewardCollectionTimeChangedEvent(object sender, GameEvent evt)
	{
		var e=(OnRewardCollectionTimeChanged)evt;
	}
}
