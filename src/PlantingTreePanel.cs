/*
 * Runs a tree-growing minigame panel and a friend-visit cooldown. Watering and fertilizing spend
 * an item, and PlantingAnim adds energy, which is stored in CommonDefine and capped at 300. Each
 * threshold in treeLevelPoint that is crossed raises the level, advances
 * CommonDefine.TreeAnimationStage (an index into treeAnimationNames) and drops rewards when the
 * Spine animation completes. At full energy a swing rolls a pool of reward IDs, drains the slider
 * and spawns items on a timer and on taps until the pool count runs out; SwingOver then resets
 * energy and level. isOperating blocks the buttons while any of this runs. Show must run so that
 * RefreshPage caches tweens and Spine state before any handler uses them.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlantingTreePanel : IptvPanel
{
	/// <summary>
	/// Set in Awake; Show reads it right after ShowPanel, so the panel must be awake by then.
	/// </summary>
	public static PlantingTreePanel instance;

	public Slider energySlider;

	public Image energyImage;

	public Text energePotText;

	public Text waterCountText;

	public Text fertilizeCountText;

	public Transform dropItemParent;

	public GameObject[] rewardItemPrefab;

	/// <summary>
	/// Energy thresholds indexed by CommonDefine.PlantingTreeLevel. Once the level equals the array
	/// length (3 by default), watering and fertilizing are refused.
	/// </summary>
	[HowinInspectorLabel("成长能量节点")]
	public int[] treeLevelPoint = new int[3]
	{
		100,
		200,
		300
	};

	[HowinInspectorLabel("水壶能量值")]
	public int waterAddEnergy = 100;

	[HowinInspectorLabel("化肥能量值")]
	public int fertilizeAddEnergy = 100;

	/// <summary>
	/// Cached inventory counts that the click handlers test. GetItemCount and RefreshWatering fill
	/// them from ItemManager.
	/// </summary>
	private int waterCount = 0;

	private int fertilizeCount = 0;

	private float energyPot = 0f;

	[HowinInspectorLabel("摇树时掉落的间隔")]
	public float dropItemDelay = 2f;

	private float currentDelay = 2f;

	/// <summary>
	/// True during a water or fertilize delay, a growth animation waiting for its completion
	/// callback, or a swing. It blocks water, fertilize, swing, visit, close and the shop.
	/// </summary>
	private bool isOperating = false;

	/// <summary>
	/// True only while a swing is running; OnClickSwingTree does nothing without it.
	/// </summary>
	private bool reduceEnergyPot = false;

	/// <summary>
	/// Set when growth crosses a threshold, so that the next state_Complete drops rewards once;
	/// cleared afterwards.
	/// </summary>
	private bool canDropItem = false;

	private List<PlantingTreeRewardItem> rewardItemsList;

	[HowinInspectorLabel("单位消耗钻石")]
	public int StepDiamondNum = 5;

	[HideInInspector]
	public float reduceSliderVec = 10f;

	[HowinInspectorLabel("拜访好友的冷却时间")]
	public float[] coolDownTime;

	public int animationIndex = 0;

	/// <summary>
	/// Indexed directly by CommonDefine.TreeAnimationStage. Even stages play once with a callback,
	/// and odd stages loop as idle poses.
	/// </summary>
	public string[] treeAnimationNames;

	public SkeletonAnimation treeAnimation;

	[HowinInspectorLabel("树成长时掉物品间隔")]
	public float growTreeTime = 0.5f;

	private Spine.AnimationState spineAnimationState;

	[HowinInspectorLabel("浇水动画")]
	public GameObject waterAnim;

	private DOTweenAnimation[] waterDotweenAnimations;

	[HowinInspectorLabel("施肥动画")]
	public GameObject fertilizeAnim;

	private DOTweenAnimation[] fertilizeDotweenAnimations;

	private Dictionary<int, int> testDic = new Dictionary<int, int>();

	private int tempCount = 0;

	private int addCount = 2;

	public Transform swingTreeButton;

	[HowinInspectorLabel("连点树的时间间隔")]
	public float clickDelay = 0.2f;

	/// <summary>
	/// Cleared by each tap and set again every clickDelay seconds by DropSwingRewardItem, which
	/// limits how fast taps can land.
	/// </summary>
	private bool canClickTree = true;

	/// <summary>
	/// Percent chance per reward slot, compared with Random.Range(0, 100). SetRateArr always
	/// rebuilds it with 4 entries, paired with countArr, which holds how many items each slot
	/// drops.
	/// </summary>
	public int[] rateArr;

	private int[] countArr;

	private int createTotalNum;

	/// <summary>
	/// Items still owed in the current swing. The timer and taps each subtract 2.
	/// </summary>
	private int tempTotalCount;

	[HowinInspectorLabel("摇树掉物品时间间隔")]
	public float swingDelayTime = 1f;

	private float currentClickDelay;

	/// <summary>
	/// Sum of the rolled counts from InitSwingPara. During a swing it is also the slider's
	/// maxValue.
	/// </summary>
	private int totalRewardCount;

	/// <summary>
	/// One entry per item still to spawn in the swing. CreateDrop removes entries at random and
	/// uses each value directly as an index into rewardItemPrefab.
	/// </summary>
	private List<int> totalRewardIDs;

	public Transform wateringButton;

	public Transform finger;

	public GameObject objVisitNow;

	/// <summary>
	/// When set, visiting skips the cooldown check and leaves the visit counter and timestamp
	/// unchanged.
	/// </summary>
	[HowinInspectorLabel("拜访无CD")]
	public bool isTestVisit = false;

	private bool canVisit = false;

	private bool isCanCountDown = false;

	private float countDownNum = 10f;

	private Coroutine countDownCoroutine;

	public Text countDownText;

	public Text coinNum;

	public Text textDiamondNum;

	public GameObject tip;

	public Transform tipParent;

	/// <summary>
	/// The reward list is loaded once here because SetRateArr and InitSwingPara index into it on
	/// every refresh.
	/// </summary>
	private void Awake()
	{
		instance = this;
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
		SetPlantingTreeRewardItem();
	}

	private void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}

	public static void Show()
	{
		UIManager.instance.ShowPanel("currentUI/PlantingTreePanel");
		// Runs after ShowPanel so the panel's instance and child objects exist when they are
		// refreshed.
		instance.RefreshPage();
	}

	/// <summary>
	/// Order matters here. The tween arrays and the Spine state are cached before
	/// RefreshTreeAnimation plays anything, the counts are read before the texts are written, and
	/// SetRateArr runs last so it uses the level restored from CommonDefine.
	/// </summary>
	private void RefreshPage()
	{
		RemoveAllTips();
		RefreshCoinAndDiamond();
		InitCanVisit();
		waterDotweenAnimations = waterAnim.GetComponents<DOTweenAnimation>();
		fertilizeDotweenAnimations = fertilizeAnim.GetComponents<DOTweenAnimation>();
		AddTreeAnimation();
		RefreshTreeAnimation();
		GetItemCount();
		energyPot = CommonDefine.PlantingTreeEnergyPot;
		energySlider.maxValue = 300f;
		energySlider.value = CommonDefine.PlantingTreeEnergyPot;
		RefreshTextShow();
		waterCountText.text = string.Empty + waterCount;
		fertilizeCountText.text = string.Empty + fertilizeCount;
		SetRateArr();
	}

	/// <summary>
	/// Walks backwards so that each child index stays valid while earlier children are destroyed.
	/// This clears tips and dropped items left over from the last time the panel was shown.
	/// </summary>
	private void RemoveAllTips()
	{
		int i;
		if (tipParent.childCount > 0)
		{
			for (i = tipParent.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.DestroyObject(tipParent.GetChild(i).gameObject);
			}
		}
		if (dropItemParent.childCount > 0)
		{
			for (i = dropItemParent.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.DestroyObject(dropItemParent.GetChild(i).gameObject);
			}
		}
	}

	private void ShowWaterAnimations()
	{
		for (int i = 0; i < waterDotweenAnimations.Length; i++)
		{
			waterDotweenAnimations[i].DORestart();
		}
	}

	private void ShowFertilizeAnimations()
	{
		for (int i = 0; i < fertilizeDotweenAnimations.Length; i++)
		{
			fertilizeDotweenAnimations[i].DORestart();
		}
	}

	/// <summary>
	/// Plays every cached water tween in reverse; RefreshPage must have filled the array first.
	/// </summary>
	public void BackPlayWaterDotweenAnimation()
	{
		for (int i = 0; i < waterDotweenAnimations.Length; i++)
		{
			waterDotweenAnimations[i].DOPlayBackwards();
		}
	}

	public void BackPlayFertilizeDotweenAnimation()
	{
		for (int i = 0; i < fertilizeDotweenAnimations.Length; i++)
		{
			fertilizeDotweenAnimations[i].DOPlayBackwards();
		}
	}

	private void RefreshTextShow()
	{
		energePotText.text = string.Empty + CommonDefine.PlantingTreeEnergyPot + "/300";
	}

	/// <summary>
	/// Clamps at 300, so 250 + 100 gives 300. The slider then tweens to the new value over one
	/// second.
	/// </summary>
	private void AddEnergyPot(int _addNum)
	{
		CommonDefine.PlantingTreeEnergyPot += _addNum;
		if (CommonDefine.PlantingTreeEnergyPot >= 300f)
		{
			CommonDefine.PlantingTreeEnergyPot = 300f;
		}
		RefreshSlider();
	}

	private void AddTreeAnimation()
	{
		spineAnimationState = treeAnimation.state;
		// Starts track 0 on index 2. RefreshTreeAnimation replaces this immediately with the
		// animation for the stored stage.
		spineAnimationState.SetAnimation(0, treeAnimationNames[2], loop: true);
	}

	/// <summary>
	/// Restores the tree when the panel reopens. Stage 0 (first open) plays once and state_Complete
	/// moves it to 1. Stages 8 and 9 mean a swing has ended, so energy and level are reset and the
	/// stage jumps to 10. Any other even stage below 10 was a one-shot growth animation, so it
	/// moves on to its looping idle stage (4 becomes 5).
	/// </summary>
	private void RefreshTreeAnimation()
	{
		if (CommonDefine.TreeAnimationStage == 0)
		{
			isOperating = true;
			PlayTreeAnimation(isCompleteCallBack: true);
		}
		else
		{
			if (CommonDefine.TreeAnimationStage == 8)
			{
				reduceEnergyPot = false;
				isOperating = false;
				CommonDefine.PlantingTreeEnergyPot = 0f;
				CommonDefine.PlantingTreeLevel = 0;
				CommonDefine.TreeAnimationStage = 10;
			}
			else if (CommonDefine.TreeAnimationStage == 9)
			{
				reduceEnergyPot = false;
				isOperating = false;
				CommonDefine.PlantingTreeEnergyPot = 0f;
				CommonDefine.PlantingTreeLevel = 0;
				CommonDefine.TreeAnimationStage = 10;
			}
			else if (CommonDefine.TreeAnimationStage != 10 && CommonDefine.TreeAnimationStage % 2 == 0)
			{
				CommonDefine.TreeAnimationStage++;
			}
			PlayTreeAnimation(isCompleteCallBack: false, isLoop: true);
		}
		if (!CommonDefine.PlantingTreeGuide && CommonDefine.TreeAnimationStage == 1)
		{
			SetFingerShow(wateringButton);
		}
		// Stage 7 is reached after three growths (1→2→3, 3→4→5, 5→6→7), which is the fully grown
		// idle pose, so the swing button is offered.
		if (CommonDefine.TreeAnimationStage == 7)
		{
			ShowSwingButton();
		}
		// Reopening the panel never awards the drops of an interrupted growth.
		canDropItem = false;
	}

	private void SetFingerShow(Transform _parent)
	{
		finger.SetParent(_parent);
		// z is -100 in the parent's local space, with unit scale, so the pointer sits on the
		// button it is attached to.
		finger.localPosition = new Vector3(0f, 0f, -100f);
		finger.localScale = Vector3.one;
		finger.gameObject.SetActive(value: true);
	}

	private void ShowSwingButton()
	{
		SetFingerShow(swingTreeButton);
		// PressSwingTree is reset before the button becomes visible.
		swingTreeButton.GetComponent<PressSwingTree>().Init();
		swingTreeButton.gameObject.SetActive(value: true);
	}

	private void HideSwingButton()
	{
		swingTreeButton.gameObject.SetActive(value: false);
	}

	private void HideFinger()
	{
		finger.gameObject.SetActive(value: false);
	}

	private void GetItemCount()
	{
		waterCount = ItemManager.instance.GetItem(1042).Count;
		fertilizeCount = ItemManager.instance.GetItem(1043).Count;
	}

	/// <summary>
	/// The one-second wait lets the water or fertilizer tween play before energy changes. Only the
	/// current level's threshold is checked, so one use raises at most one level. Example: energy
	/// 180 at level 1 (threshold 200) plus 100 gives 280. That is at least 200, so the level
	/// becomes 2, the stage goes from odd to even, and the growth animation plays with its
	/// callback, which later drops rewards and clears isOperating.
	/// </summary>
	private IEnumerator PlantingAnim(bool _isWater)
	{
		yield return new WaitForSeconds(1f);
		if (_isWater)
		{
			AddEnergyPot(waterAddEnergy);
		}
		else
		{
			AddEnergyPot(fertilizeAddEnergy);
		}
		RefreshTextShow();
		if (CommonDefine.PlantingTreeLevel < treeLevelPoint.Length)
		{
			if (CommonDefine.PlantingTreeEnergyPot >= (float)treeLevelPoint[CommonDefine.PlantingTreeLevel])
			{
				// If the stage has already reached the last animation index, it is reset to 1 so
				// that the increment below lands on 2, the first growth animation.
				if (CommonDefine.TreeAnimationStage >= treeAnimationNames.Length - 1)
				{
					CommonDefine.TreeAnimationStage = 1;
				}
				CommonDefine.PlantingTreeLevel++;
				CommonDefine.TreeAnimationStage++;
				MusicManager.PlayOneShotUI("TreeGrow", false, 0);
				PlayTreeAnimation(isCompleteCallBack: true);
				canDropItem = true;
				// Rates and counts depend on the level, so they are rebuilt for the new one.
				SetRateArr();
			}
			else
			{
				isOperating = false;
			}
		}
		else
		{
			isOperating = false;
		}
	}

	/// <summary>
	/// Three modes. With a callback, state_Complete advances the stage. Looping shows the idle
	/// pose, plus the watering hint on stage 1 until the guide is done. Otherwise it plays once and
	/// SetOperating clears the flag and drops items. Each Complete handler unsubscribes itself, so
	/// it fires once.
	/// </summary>
	private void PlayTreeAnimation(bool isCompleteCallBack = false, bool isLoop = false)
	{
		spineAnimationState.SetAnimation(0, treeAnimationNames[CommonDefine.TreeAnimationStage], isLoop);
		if (isCompleteCallBack)
		{
			treeAnimation.state.Complete += state_Complete;
		}
		else if (isLoop)
		{
			if (!CommonDefine.PlantingTreeGuide && CommonDefine.TreeAnimationStage == 1)
			{
				SetFingerShow(wateringButton);
			}
		}
		else
		{
			treeAnimation.state.Complete += SetOperating;
		}
	}

	private void RefreshSlider()
	{
		energySlider.DOValue(CommonDefine.PlantingTreeEnergyPot, 1f);
		energySlider.DOPlayForward();
	}

	private void SetOperating(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		isOperating = false;
		treeAnimation.state.Complete -= SetOperating;
		DropItem();
	}

	/// <summary>
	/// Works only when the panel is idle and energy is full. InitSwingPara rolls the reward pool
	/// before DropSwingRewardItem uses totalRewardCount as the slider maximum. The stage moves from
	/// 7 to 8, the looping swing animation.
	/// </summary>
	public void SwingTreeAnimation()
	{
		if (!isOperating)
		{
			if (CommonDefine.PlantingTreeEnergyPot < 300f)
			{
				UIManager.instance.showAlertTip("树还未长大");
				return;
			}
			AldeniaManager.instance.logSender.SendPageLog(false, "植树界面", "树长成熟");
			MusicManager.PlayLoopMusicUI("MoneyTree", false, 0);
			InitSwingPara();
			reduceEnergyPot = true;
			isOperating = true;
			canDropItem = true;
			currentDelay = GetCurrentEnergyVec();
			CommonDefine.TreeAnimationStage++;
			tempTotalCount = totalRewardCount;
			createTotalNum = totalRewardCount;
			StartCoroutine(DropSwingRewardItem());
			PlayTreeAnimation(isCompleteCallBack: false, isLoop: true);
		}
	}

	/// <summary>
	/// Third-growth completions reach level 3 and drop nothing. The stage wraps to 1 when it passes
	/// the last name index. After SwingOver, stage 9 completes here and moves to the looping stage
	/// 10.
	/// </summary>
	private void state_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (canDropItem && CommonDefine.PlantingTreeLevel < 3)
		{
			DropItem();
		}
		canDropItem = false;
		CommonDefine.TreeAnimationStage++;
		if (CommonDefine.TreeAnimationStage > treeAnimationNames.Length - 1)
		{
			CommonDefine.TreeAnimationStage = 1;
		}
		if (CommonDefine.TreeAnimationStage == 7)
		{
			ShowSwingButton();
		}
		PlayTreeAnimation(isCompleteCallBack: false, isLoop: true);
		treeAnimation.state.Complete -= state_Complete;
		isOperating = false;
	}

	/// <summary>
	/// Example: 60 rewards gives 60 × 0.5 / 30 = 1.
	/// </summary>
	private float GetCurrentEnergyVec()
	{
		return (float)totalRewardCount * 0.5f / 30f;
	}

	private void SetPlantingTreeRewardItem()
	{
		rewardItemsList = PlantingTreeRewardItemManager.instance.GetPlantingTreeRewardItemList();
	}

	/// <summary>
	/// Uses level minus one because the level counts completed growths. Slots beyond the reward
	/// list keep rate 0 and count 0, so they never drop.
	/// </summary>
	private void SetRateArr()
	{
		rateArr = new int[4];
		for (int i = 0; i < rewardItemsList.Count; i++)
		{
			rateArr[i] = PlantingTreeRewardItemManager.instance.GetRateByLevel(rewardItemsList[i], CommonDefine.PlantingTreeLevel - 1);
		}
		countArr = new int[4];
		for (int j = 0; j < rewardItemsList.Count; j++)
		{
			countArr[j] = PlantingTreeRewardItemManager.instance.GetCountByLevel(rewardItemsList[j], CommonDefine.PlantingTreeLevel - 1);
		}
	}

	/// <summary>
	/// Each slot rolls on its own. A rate of 30 hits when the roll is 0–29, a 30% chance. Every hit
	/// starts its own coroutine, so drops from different slots interleave.
	/// </summary>
	private void DropItem()
	{
		for (int i = 0; i < rateArr.Length; i++)
		{
			int num = UnityEngine.Random.Range(0, 100);
			if (num < rateArr[i] && countArr[i] > 0)
			{
				StartCoroutine(DropTreeGrowUpReward(rewardItemPrefab[i], countArr[i]));
			}
		}
	}

	/// <summary>
	/// The first spawn comes after about 0.01 s, then one every growTreeTime seconds. Each spawn
	/// creates 2 items, or 1 once the remainder goes negative. Example: a count of 5 steps 5→3→1→-1
	/// and spawns 2, 2 and 1, which is 5 items.
	/// </summary>
	private IEnumerator DropTreeGrowUpReward(GameObject _obj, int _count)
	{
		int tempCount = _count;
		float delay = 0.01f;
		while (delay > 0f)
		{
			while (tempCount <= 0)
			{
				yield return 1;
			}
			delay -= Time.deltaTime;
			if (delay <= 0f)
			{
				tempCount -= 2;
				delay = growTreeTime;
				int num = 2;
				if (tempCount < 0)
				{
					num = 1;
				}
				CreateDropItem(_obj, num);
				MusicManager.PlayOneShotUI("MoneyTree", false, 0);
			}
			yield return 1;
		}
	}

	private void DropSwingItem()
	{
		foreach (KeyValuePair<int, int> item in testDic)
		{
			int value = item.Value;
			if (tempCount < value)
			{
				CreateDropItem(rewardItemPrefab[item.Key], addCount);
				tempCount += 2;
			}
			else if (tempCount - value < addCount)
			{
				tempCount += 2;
				CreateDropItem(rewardItemPrefab[item.Key], addCount - (tempCount - value));
			}
			else
			{
				UnityEngine.Debug.Log("已经生成完毕");
			}
		}
	}

	/// <summary>
	/// Each frame drains the slider by 2/swingDelayTime per second, shows what remains as a share
	/// of 300 and re-enables tapping every clickDelay. Every swingDelayTime it takes 2 items from
	/// the pool. Example: 5 items step 5→3→1→-1 and spawn 2, 2, then 1, and SwingOver fires at -1.
	/// A pool rolled empty ends the swing at once.
	/// </summary>
	private IEnumerator DropSwingRewardItem()
	{
		currentClickDelay = clickDelay;
		energySlider.maxValue = totalRewardCount;
		float delay = 0.01f;
		if (tempTotalCount <= 0)
		{
			SwingOver();
			yield break;
		}
		while (delay > 0f)
		{
			if (tempTotalCount <= 0)
			{
				// Taps can drive the count to zero; OnClickSwingTree then calls SwingOver itself,
				// and this loop just stops.
				yield break;
			}
			delay -= Time.deltaTime;
			energySlider.value -= Time.deltaTime * (2f / swingDelayTime);
			energePotText.text = string.Empty + (int)(300f * (energySlider.value * 1f / (float)totalRewardCount)) + "/300";
			currentClickDelay -= Time.deltaTime;
			if (currentClickDelay <= 0f)
			{
				currentClickDelay = clickDelay;
				canClickTree = true;
			}
			if (delay <= 0f)
			{
				delay = swingDelayTime;
				tempTotalCount -= 2;
				int num = 2;
				if (tempTotalCount == 0)
				{
					SwingOver();
				}
				if (tempTotalCount < 0)
				{
					num = 1;
					SwingOver();
				}
				CreateDrop(num);
			}
			yield return 1;
		}
	}

	/// <summary>
	/// Resets the stored energy and level and restores the 0–300 slider. It moves the stage from 8
	/// to 9, played once with the state_Complete callback. Rates are rebuilt after the level reset.
	/// </summary>
	private void SwingOver()
	{
		MusicManager.StopLoopMusicUIAudioSource();
		reduceEnergyPot = false;
		energySlider.maxValue = 300f;
		energySlider.value = 0f;
		isOperating = false;
		energePotText.text = "0/300";
		CommonDefine.PlantingTreeEnergyPot = 0f;
		CommonDefine.PlantingTreeLevel = 0;
		CommonDefine.TreeAnimationStage++;
		currentDelay = GetCurrentEnergyVec();
		ResetSwingPara();
		SetRateArr();
		PlayTreeAnimation(isCompleteCallBack: true);
		HideSwingButton();
	}

	/// <summary>
	/// Once the pool is empty GetValueFromList returns -1, so further spawn requests create
	/// nothing.
	/// </summary>
	private void CreateDrop(int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			int valueFromList = GetValueFromList(totalRewardIDs);
			if (valueFromList != -1)
			{
				CreateItem(rewardItemPrefab[valueFromList]);
			}
		}
	}

	/// <summary>
	/// Picks a random index and removes that value. List.Remove deletes the first equal value,
	/// which may sit earlier in the list, but equal IDs are interchangeable, so the pool loses one
	/// copy of the chosen ID either way. An empty list gives -1.
	/// </summary>
	private int GetValueFromList(List<int> _tempList)
	{
		int result = -1;
		if (_tempList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, _tempList.Count);
			for (int i = 0; i < _tempList.Count; i++)
			{
				if (index == i)
				{
					result = _tempList[index];
					_tempList.Remove(_tempList[index]);
				}
			}
			return result;
		}
		return -1;
	}

	private void ResetSwingPara()
	{
		tempCount = 0;
	}

	/// <summary>
	/// Each of the 4 slots rolls once, and a hit adds countArr[i] copies of that slot's ID.
	/// Example: rates [100, 50, 0, 0] and counts [6, 4, 0, 0] give a total of 6, or 10 when the
	/// second slot also hits.
	/// </summary>
	private void InitSwingPara()
	{
		totalRewardCount = 0;
		totalRewardIDs = new List<int>();
		testDic = new Dictionary<int, int>();
		for (int i = 0; i < rateArr.Length; i++)
		{
			int num = UnityEngine.Random.Range(0, 100);
			PlantingTreeRewardItemManager.instance.GetPlantingTreeRewardItemByID(i);
			if (num < rateArr[i] && countArr[i] > 0)
			{
				totalRewardCount += countArr[i];
				for (int j = 0; j < countArr[i]; j++)
				{
					totalRewardIDs.Add(PlantingTreeRewardItemManager.instance.GetPlantingTreeRewardItemByID(i).ID);
				}
			}
		}
	}

	private void CreateDropItem(GameObject _obj, int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			CreateItem(_obj);
		}
	}

	private void CreateItem(GameObject _obj)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(_obj);
		gameObject.transform.parent = dropItemParent;
		gameObject.transform.localScale = Vector3.one;
		int num = UnityEngine.Random.Range(0, 100);
		// A 50/50 random flag passed to ThrowItem.ResetAni before the item is shown.
		gameObject.GetComponent<ThrowItem>().ResetAni(num < 50);
		gameObject.SetActive(value: true);
	}

	private void RefreshCoinAndDiamond()
	{
		coinNum.text = ItemManager.instance.GetItem(2).Count.ToString();
		textDiamondNum.text = ItemManager.instance.GetItem(1).Count.ToString();
	}

	private void RefreshWatering()
	{
		fertilizeCountText.text = ItemManager.instance.GetItem(1043).Count.ToString();
		fertilizeCount = ItemManager.instance.GetItem(1043).Count;
		waterCountText.text = ItemManager.instance.GetItem(1042).Count.ToString();
		waterCount = ItemManager.instance.GetItem(1042).Count;
	}

	/// <summary>
	/// Counts only during a swing and once per clickDelay. It spawns 2 items at once, removes 2
	/// from the remaining count and drops the slider by 1.2/swingDelayTime. It ends the swing when
	/// nothing remains.
	/// </summary>
	public void OnClickSwingTree()
	{
		if (reduceEnergyPot && canClickTree)
		{
			CreateDrop(2);
			createTotalNum -= 2;
			tempTotalCount -= 2;
			energySlider.value -= 1.2f / swingDelayTime;
			if (tempTotalCount <= 0)
			{
				SwingOver();
			}
			canClickTree = false;
		}
	}

	public void OnClickVisiting()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "植树界面", "拜访按钮");
		if (isOperating)
		{
			UIManager.instance.showAlertTip("当前正在操作");
		}
		else if (isTestVisit)
		{
			PlantingLoadingPanel.Show();
			// Tweens to the current position, so nothing moves; the one-second tween only delays
			// hiding the panel while the loading panel appears.
			base.transform.DOLocalMove(base.transform.localPosition, 1f).OnComplete(delegate
			{
				UIManager.instance.HidePanel("currentUI/PlantingTreePanel");
			});
		}
		else if (!canVisit)
		{
			UIManager.instance.showAlertTip("现在不可以拜访好友哟");
		}
		else
		{
			// The count and timestamp recorded here are what InitCanVisit uses to choose and
			// measure the next cooldown.
			CommonDefine.VisitFriendTime++;
			CommonDefine.LastVisitFriendTime = TimeManager.ConvertDateTimeToString(DateTime.Now);
			PlantingLoadingPanel.Show();
			base.transform.DOLocalMove(base.transform.localPosition, 1f).OnComplete(delegate
			{
				UIManager.instance.HidePanel("currentUI/PlantingTreePanel");
			});
		}
	}

	/// <summary>
	/// Checks run in order. With no stock it opens the buy UI; at the maximum level it refuses.
	/// Only then is an item spent and the one-second PlantingAnim started. The cached count is
	/// updated later through ItemCountChangeEvent.
	/// </summary>
	public void OnClickWatering()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "植树界面", "浇水按钮");
		if (!isOperating)
		{
			if (waterCount <= 0)
			{
				PlantingBuyUI.Show(1042);
				return;
			}
			if (CommonDefine.PlantingTreeLevel >= treeLevelPoint.Length)
			{
				UIManager.instance.showAlertTip("树长大了，不用浇水了");
				return;
			}
			if (!CommonDefine.PlantingTreeGuide)
			{
				CommonDefine.PlantingTreeGuide = true;
				HideFinger();
			}
			MusicManager.PlayOneShotUI("Watering", false, 0);
			ShowWaterAnimations();
			ItemManager.instance.AddItem(1042, -1);
			waterCountText.text = string.Empty + waterCount;
			UIManager.instance.showAlertTip("+" + waterAddEnergy + "成长值");
			isOperating = true;
			StartCoroutine(PlantingAnim(_isWater: true));
		}
	}

	public void OnClickFertilizing()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "植树界面", "施肥按钮");
		if (!isOperating)
		{
			if (fertilizeCount <= 0)
			{
				PlantingBuyUI.Show(1043);
				return;
			}
			// Unlike watering, the guide is marked done before the maximum-level check, so a
			// refused click still hides the hint.
			if (!CommonDefine.PlantingTreeGuide)
			{
				CommonDefine.PlantingTreeGuide = true;
				HideFinger();
			}
			if (CommonDefine.PlantingTreeLevel >= treeLevelPoint.Length)
			{
				UIManager.instance.showAlertTip("树长大了，不用施肥了");
				return;
			}
			ShowFertilizeAnimations();
			MusicManager.PlayOneShotUI("Fertilizing", false, 0);
			ItemManager.instance.AddItem(1043, -1);
			fertilizeCountText.text = string.Empty + fertilizeCount;
			isOperating = true;
			UIManager.instance.showAlertTip("+" + fertilizeAddEnergy + "成长值");
			StartCoroutine(PlantingAnim(_isWater: false));
		}
	}

	public void OnClickOpenWateringGift()
	{
		if (!isOperating)
		{
			WateringShopUI.Show();
		}
	}

	public void OnClose()
	{
		if (!isOperating)
		{
			UIManager.instance.HidePanel("currentUI/PlantingTreePanel");
		}
	}

	public void CreateTips(int _addNum, Vector3 _pos)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(tip);
		gameObject.transform.SetParent(tipParent);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.GetComponent<PlantingTreeRewardTips>().Show(_addNum, _pos);
	}

	/// <summary>
	/// "0" means no cooldown is pending; PayCD_CallBack writes it. Remaining time is the cooldown
	/// minus the elapsed seconds, both truncated. Example: a 300 s cooldown with 120.7 s elapsed
	/// leaves 180. StopAllCoroutines stops every coroutine on this component, not only the previous
	/// countdown.
	/// </summary>
	private void InitCanVisit()
	{
		string lastVisitFriendTime = CommonDefine.LastVisitFriendTime;
		if (lastVisitFriendTime == "0")
		{
			HideCountDownText();
			return;
		}
		if (CommonDefine.VisitFriendTime == 0)
		{
			HideCountDownText();
			return;
		}
		DateTime dateTime = TimeManager.ConvertDateTimeFromBinaryString(CommonDefine.LastVisitFriendTime);
		TimeSpan timeSpan = DateTime.Now.Subtract(dateTime);
		if (CommonDefine.VisitFriendTime <= coolDownTime.Length)
		{
			if (timeSpan.TotalSeconds >= (double)coolDownTime[CommonDefine.VisitFriendTime - 1])
			{
				HideCountDownText();
				return;
			}
			countDownNum = (int)coolDownTime[CommonDefine.VisitFriendTime - 1] - (int)timeSpan.TotalSeconds;
			isCanCountDown = true;
			ShowCountDownText();
			StopAllCoroutines();
			countDownCoroutine = StartCoroutine(TimeCountDown(countDownNum));
			return;
		}
		if (timeSpan.TotalSeconds >= (double)coolDownTime[coolDownTime.Length - 1])
		{
			HideCountDownText();
			return;
		}
		countDownNum = (int)coolDownTime[coolDownTime.Length - 1] - (int)timeSpan.TotalSeconds;
		isCanCountDown = true;
		ShowCountDownText();
		StopAllCoroutines();
		countDownCoroutine = StartCoroutine(TimeCountDown(countDownNum));
	}

	/// <summary>
	/// Waits while isCanCountDown is false. Values below 0.1 show as 0, and the display is in whole
	/// seconds. When it finishes it hides the timer, which allows visiting again.
	/// </summary>
	private IEnumerator TimeCountDown(float _time)
	{
		while (_time > 0.1f)
		{
			while (!isCanCountDown)
			{
				yield return 1;
			}
			_time -= Time.deltaTime;
			if (_time <= 0.1f)
			{
				_time = 0f;
			}
			countDownText.text = TimeManager.ConvertToString((int)_time);
			yield return 1;
		}
		HideCountDownText();
		isCanCountDown = false;
	}

	private void ShowCountDownText()
	{
		// Visiting is allowed exactly while the countdown is hidden; objVisitNow, the skip
		// control, is shown only during a cooldown.
		canVisit = false;
		countDownText.gameObject.SetActive(value: true);
		objVisitNow.gameObject.SetActive(value: true);
	}

	private void HideCountDownText()
	{
		canVisit = true;
		countDownText.text = "";
		countDownText.gameObject.SetActive(value: false);
		objVisitNow.gameObject.SetActive(value: false);
	}

	private void OnItemCountChangeEvent(object sender, GameEvent evt)
	{
		// Cast without a check, so this handler expects only ItemCountChangeEvent payloads.
		ItemCountChangeEvent itemCountChangeEvent = (ItemCountChangeEvent)evt;
		if (itemCountChangeEvent.itemId == ItemID.diamond || itemCountChangeEvent.itemId == ItemID.gold)
		{
			RefreshCoinAndDiamond();
		}
		if (itemCountChangeEvent.itemId == ItemID.植树化肥 || itemCountChangeEvent.itemId == ItemID.植树水壶)
		{
			RefreshWatering();
		}
	}

	public void OnClickVisitNow()
	{
		// Every started 300-second block costs StepDiamondNum. Example: 610 s gives 610/300 + 1 =
		// 3 blocks, which is 15 at the default of 5. Exactly 600 s also gives 3. The seconds are
		// parsed back from the displayed countdown text.
		int _costNum = TimeManager.ConvertToSceond(countDownText.text) / 300 + 1;
		string text = "立即拜访将要花费" + _costNum * StepDiamondNum + "钻石";
		if (ItemManager.instance.GetItem(1).Count >= _costNum * StepDiamondNum)
		{
			DialogUI.ShowDialog(text, delegate(bool result)
			{
				if (result)
				{
					ItemManager.instance.UseItem(1, _costNum * StepDiamondNum);
					PayCD_CallBack();
				}
			});
		}
		else
		{
			// Without enough diamonds, the purchase flow runs first, and the diamonds are spent
			// only if it reports success.
			DialogUI.ShowDialog(text, delegate(bool _result)
			{
				if (_result)
				{
					PaymentManager.instance.StartBuyItem(-1, 1, _costNum * StepDiamondNum, delegate(bool result, int pa1, int pa2)
					{
						if (result)
						{
							ItemManager.instance.UseItem(1, _costNum * StepDiamondNum);
							PayCD_CallBack();
						}
					});
				}
			});
		}
	}

	/// <summary>
	/// Stops the running countdown and allows visiting at once. "0" makes InitCanVisit skip the
	/// cooldown on the next refresh.
	/// </summary>
	private void PayCD_CallBack()
	{
		if (countDownCoroutine != null)
		{
			StopCoroutine(countDownCoroutine);
			countDownCoroutine = null;
		}
		HideCountDownText();
		CommonDefine.LastVisitFriendTime = "0";
	}

	/// <summary>
	/// Available from the component's Inspector context menu; it grants 100 of each item through
	/// ItemManager.
	/// </summary>
	[ContextMenu("增加100化肥和100水壶")]
	public void AddFertilizeAndWater()
	{
		ItemManager.instance.AddItem(1043, 100);
		ItemManager.instance.AddItem(1042, 100);
		UIManager.instance.showAlertTip("获得100化肥和100水壶");
	}
}
