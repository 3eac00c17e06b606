/*
 * Receives named string replies from the native SDK and passes each one to a static callback set
 * by the request methods. Awake publishes the instance, and each handler forwards only when a
 * callback is registered.
 */
using System;
using UnityEngine;

public class ZendeliaAldeniaCallBack : MonoBehaviour {
	public static ZendeliaAldeniaCallBack instance;
	/// <summary>
	/// Each slot holds one callback; a new request overwrites the earlier one instead of adding to
	/// it.
	/// </summary>
	public static Action<string> OnGotRechangeInfoDataCallback;
	public static Action<string> OnGotBeatRatCallback;
	public static Action<string> onGetChallengeRank;
	public static Action<string> onGetSinglePKBaoming;
	public static Action<string> onGetPKBaomingCallBack;
	public static Action<string> OnGameRankCallBack;
	void Awake()
	{
		instance=this;
	}

	/// <summary>
	/// The names of these handlers must match the strings passed to the SDK as reply targets.
	/// </summary>
	public void onGotRechargeInfo(string data)
	{
		Debug.Log("onGotRechargeInfo:"+data);
		if(OnGotRechangeInfoDataCallback!=null)
		{
			OnGotRechangeInfoDataCallback(data);
		}
	}

	public void OnGotPlayerBeatRat(string data)
	{
		if(OnGotBeatRatCallback!=null)
		{
			OnGotBeatRatCallback(data);
		}
	}

	public void onGetChallengeRankData (string data){
		Debug.LogError ("do onGetChallengeRankData ,data= " + data);
		if (onGetChallengeRank != null) {
			onGetChallengeRank (data);
		}
	}

	public void onGetSinglePKBaomingData (string data) {
		Debug.LogError ("do onGetSinglePKBaomingData ,data = " + data);
		if (onGetSinglePKBaoming != null) {
			onGetSinglePKBaoming (data);
		}
	}

	public void onGetPKBaomingData (string data) {
		Debug.LogError ("do onGetPKBaomingData ,data = " + data);
		if (onGetPKBaomingCallBack != null) {
			onGetPKBaomingCallBack (data);
		}
	}
	
	public void onGotRankInfoData (string data){
		Debug.LogError ("do onGotRankInfoData ,data = " + data);
		if (OnGameRankCallBack != null) {
			OnGameRankCallBack (data);
		}
	}
}
