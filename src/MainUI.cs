/*
 * Drives the main menu panel through one instance that Awake stores in the static instance field.
 * The static Show methods use that instance: they open the panel and call SelfOnEnable, which sets
 * each button's visibility from the channel, the platform, the SDK answers and the server
 * parameters. Most button handlers play a click sound and open another panel or an SDK page. Many
 * of them first check isToogleOn and, when it is off, show a tip for three seconds instead; Update
 * counts that tip down. The later members put the current role's model on a 3-D stage and lead to
 * role select for an endless run.
 */
using Spine;
using System;
using System.Collections;
using UnityEngine;

public class MainUI : MonoBehaviour
{
	public StartSceneCtrl sceneCtrl;

	public GameObject moreGameBtn;

	public GameObject setupPanel;

	public UIButton musicButton;

	public UISprite musicSprite;

	public GameObject newActivityBtn;

	public UITexture newActivitySprite;

	public GameObject kefuBtn;

	public UITexture logo;

	public Transform particlePos;

	public UILabel messageNum;

	public Transform setArea;

	public Transform closeArea;

	/// <summary>
	/// The last unread mail count read by RefreshMessage; zero hides the badge.
	/// </summary>
	private int curMessageCount;

	public GameObject tencentLogin;

	public GameObject QBBtn;

	public UISprite QBSprite;

	/// <summary>
	/// Seconds the tip stays visible; ShowTip resets it to 3 and Update counts it down while
	/// isShowTip is set.
	/// </summary>
	private float TipShowTime = 3f;

	private bool isShowTip = false;

	/// <summary>
	/// When false, the gated handlers show Tip instead of acting. OnclickToogel flips it,
	/// CheckImage mirrors it, and Awake forces it back to true.
	/// </summary>
	public bool isToogleOn = true;

	public GameObject telButton;

	public UIButton test;

	public GameObject qhDiscount;

	/// <summary>
	/// Set in Awake, so it is null until this component has woken; the static Show methods read it
	/// right after opening the panel.
	/// </summary>
	public static MainUI instance;

	public SkeletonAnimation SnowAni;

	public GameObject SnowEffect;

	public GameObject rlNewLottery;

	public GameObject DownloadPetsBtn;

	public GameObject Tip;

	public GameObject CheckImage;

	private static OnServerCallback gz;

	private static OnIOSPaySuccess ha;

	public GameObject objCloseBtn;

	public GameObject objRecoverBtn;

	public GameObject objQihooLoginBtn;

	public GameObject objAnZhiLoginBtn;

	public void ShowTip()
	{
		// Calling again while the tip is up restarts the full 3 seconds rather than adding to what
		// is left.
		TipShowTime = 3f;
		Tip.SetActive(value: true);
		isShowTip = true;
	}

	public void OnclickToogel()
	{
		isToogleOn = !isToogleOn;
		CheckImage.SetActive(isToogleOn);
	}

	private void Update()
	{
		if (isShowTip)
		{
			// Example: at 60 frames per second each frame takes about 0.017 from the 3 seconds, so
			// the tip hides after roughly 180 frames.
			TipShowTime -= Time.deltaTime;
			if (TipShowTime <= 0f)
			{
				isShowTip = false;
				Tip.SetActive(value: false);
			}
		}
	}

	private void Awake()
	{
		isToogleOn = true;
		instance = this;
		// OnDestroy removes these two listeners with the same event names and handlers, so both
		// places must change together.
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnPetChangeListener);
		GameEventDispatcher.addListener("OnMailCountChangeEvent", OnMessageCountChange);
		// Invoke finds the method by its name string, so renaming InitAd also requires changing
		// this string.
		Invoke("InitAd", 0.5f);
	}

	private void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnPetChangeListener);
		GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnMessageCountChange);
	}

	private void InitAd()
	{
		AldeniaManager.instance.aldeniaSDK.showInitAd();
		SDKManager.instance.sdkInstance.ShowAD();
		// Operator SDK setup, the offline daily-login panel and the channel-specific recording or
		// interstitial ad are all skipped while IsFirstEnterGame is true.
		if (!LTUIInterface.instance.IsFirstEnterGame)
		{
			PaymentManager.instance.paymentSdk.InitOperator();
			UnityEngine.Debug.Log("初始化运营商SDK--mainUI");
			// The daily login panel opens here only when the payment SDK reports no internet.
			if (!PaymentManager.instance.paymentSdk.isHaveInternet)
			{
				UIManager.instance.ShowPanel("DailyLoginPanel");
			}
			if (GameDataManager.getCurrentChannel() == GameChannel.ZT)
			{
				PaymentManager.instance.paymentSdk.InitPlayRec();
				UnityEngine.Debug.Log("初始化视频录制rolesUI");
			}
			if (GameDataManager.getCurrentChannel() == GameChannel.PP)
			{
				SDKManager.instance.sdkInstance.ShowInterstitialAd(isMute: true);
				UnityEngine.Debug.Log("显示插屏广告 -- mainUI");
			}
		}
	}

	public void OnMessageCountChange(object sender, GameEvent evt)
	{
		RefreshMessage();
	}

	private void Start()
	{
		// OnSoundButtonClick toggles, so calling it once here flips both the music and the mute
		// flag when the music should not be shown.
		if (!MusicManager.instance.isShowMusic)
		{
			OnSoundButtonClick();
		}
		DevieceLogManager.instance.SendFinish();
		// Restores normal speed; the tip countdown in Update uses Time.deltaTime, which stays zero
		// while the time scale is 0.
		Time.timeScale = 1f;
		CheckAd();
	}

	public static void Show()
	{
		UIManager.instance.ShowPanel(UIPanelNames.MAINUI);
		// SelfOnEnable refreshes every button for the current state each time the menu is shown.
		instance.SelfOnEnable();
	}

	private void SelfOnEnable()
	{
		CheckLoginBtn();
		if (GameDataManager.getCurrentChannel() == GameChannel.PP)
		{
			SDKManager.instance.sdkInstance.ShowBannerAd(isMute: true);
			UnityEngine.Debug.Log("显示banner广告 -- mainUI");
		}
		UnityEngine.Debug.Log("channel is" + GameDataManager.getCurrentChannel());
		// Clears the stored game mode to 0; StartGame writes the chosen mode here again.
		GameDataManager.setVal(G_DataType.TEMPORARY_ENTER_GAME_MODEL, 0);
		if (MusicManager.instance.IsMusicOn)
		{
			musicSprite.spriteName = "fm_youyin";
		}
		else
		{
			musicSprite.spriteName = "fm_jingyin";
		}
		setupPanel.SetActive(value: false);
		// When an SDK object is missing, the buttons that depend on it are hidden instead of being
		// queried.
		if (PaymentManager.instance.paymentSdk != null)
		{
			moreGameBtn.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
		}
		else
		{
			moreGameBtn.SetActive(value: false);
		}
		if (AldeniaManager.instance.aldeniaSDK != null)
		{
			newActivityBtn.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
		}
		else
		{
			newActivityBtn.SetActive(value: false);
		}
		if (qhDiscount != null)
		{
			qhDiscount.SetActive(value: false);
		}
		if (tencentLogin != null)
		{
			tencentLogin.SetActive(GameDataManager.getVali(G_DataType.WE_CHAT_AV) == 1);
		}
		// The result of ShowInitBanner(isFlag: true) sets the layout: true moves both button areas
		// 50 units down, false returns them to their origin.
		if (SDKManager.instance.sdkInstance.ShowInitBanner(isFlag: true))
		{
			setArea.localPosition = new Vector3(0f, -50f, 0f);
			closeArea.localPosition = new Vector3(0f, -50f, 0f);
		}
		else
		{
			setArea.localPosition = Vector3.zero;
			closeArea.localPosition = Vector3.zero;
		}
		// The QB sprite name is cleared when either the isPPS or the is4399 check holds; a null
		// aldeniaSDK leaves it unchanged.
		if (AldeniaManager.instance.aldeniaSDK != null && AldeniaManager.instance.aldeniaSDK.isPPS())
		{
			QBSprite.spriteName = "";
		}
		else if (AldeniaManager.instance.aldeniaSDK != null && AldeniaManager.instance.aldeniaSDK.is4399())
		{
			QBSprite.spriteName = "";
		}
		// QBBtn here and rlNewLottery below are shown only when their server parameter equals 1; a
		// missing parameter counts as 0.
		QBBtn.SetActive(ServerData.GetIntParam("isOpenRoleBtn", 0) == 1);
		RefreshNewActivityBtn();
		RefreshMessage();
		StartCoroutine("ShowLogoFlash");
		rlNewLottery.SetActive(ServerData.GetIntParam("RandomControl", 0) == 1);
		LTUIInterface.instance.UIOpenPageId(7);
		// Snow needs a live MonsterTypeManager with ShowSnowEffect set; otherwise both the effect
		// and the skeleton animation are hidden.
		if (MonsterTypeManager.instance != null && MonsterTypeManager.instance.ShowSnowEffect)
		{
			SnowEffect.SetActive(value: true);
			StartCoroutine("coverSnow");
		}
		else
		{
			SnowEffect.SetActive(value: false);
			SnowAni.gameObject.SetActive(value: false);
		}
		if (SignInManager.instance.CanSignInNow())
		{
			UISignInPanel.Show(true, false, 2600);
		}
		DownloadPetsBtn.SetActive(value: false);
		DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.主界面);
		ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.主界面);
		// The enter-game video always plays on iOS; on Android and in the editor it plays only
		// when GMGSDKAssist reports ads open.
		if (DataController.IsIos)
		{
			IosFreeVideoManager.PlayVideo(IosVideoType.GAME_ENTER);
		}
		else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
		{
			if (GMGSDKAssist.isAds_ADOpen())
			{
				GMGSDKAssist.AndroidPlayVideo(1);
			}
		}
		CheckIosHandle();
	}

	private IEnumerator coverSnow()
	{
		yield return null;
		// Range(0, 100) gives 0 to 99, so each animation has an even chance: 37 picks xue1 and 50
		// picks xue2.
		int num = UnityEngine.Random.Range(0, 100);
		SnowAni.AnimationName = ((num < 50) ? "xue1" : "xue2");
	}

	private void RefreshNewActivityBtn()
	{
		if (newActivityBtn != null)
		{
			// The callback may come later; it turns the button on only for a true result while the
			// sprite still exists.
			AldeniaManager.instance.aldeniaSDK.RegisterActLogo(newActivitySprite, isWithPic: true, delegate (bool result)
			{
				if (result && newActivitySprite != null)
				{
					newActivityBtn.SetActive(value: true);
				}
			});
		}
		// Anisotropic level 3 and trilinear filtering make the activity texture sample smoothly
		// when scaled.
		newActivitySprite.mainTexture.anisoLevel = 3;
		newActivitySprite.mainTexture.filterMode = FilterMode.Trilinear;
	}

	public void HideqihuLoginBtn()
	{
	}

	private void RefreshMessage()
	{
		// The count is read from aldeniaSDK each time, not kept from events: 0 hides the badge and
		// 5 shows the text 5.
		curMessageCount = AldeniaManager.instance.aldeniaSDK.getUnReadMailNum();
		if (curMessageCount == 0)
		{
			messageNum.gameObject.SetActive(value: false);
		}
		else
		{
			messageNum.gameObject.SetActive(value: true);
			// Adding the count to an empty string turns it into its decimal text.
			messageNum.text = string.Empty + curMessageCount;
		}
		UnityEngine.Debug.Log("refresh change  now is  " + curMessageCount);
	}

	public void OnMessageClick()
	{
		// With isToogleOn false only the tip shows; no click sound plays and no mail page opens.
		if (!isToogleOn)
		{
			ShowTip();
			return;
		}
		MusicManager.instance.PlayBtnClick();
		// iOS opens the mail page through IOSSDKManager; other platforms use aldeniaSDK's mail
		// dialog.
		if (DataController.IsIos)
		{
			IOSSDKManager.instance.GetMailPage();
		}
		else
		{
			AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
		}
	}

	public void Login()
	{
		MusicManager.instance.PlayBtnClick();
		SDKManager.instance.sdkInstance.Login();
	}

	public void OpenQBActivity()
	{
		AldeniaManager.instance.aldeniaSDK.openOldRank("", "role");
	}

	public void OpenDiscount()
	{
		SDKManager.instance.sdkInstance.ShowChargePage();
	}

	public void ShowLottery()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "幸运转盘按钮");
		LotteryModuleManager.Instance.Show();
	}

	private IEnumerator ShowLogoFlash()
	{
		yield return null;
	}

	private void CheckAd()
	{
		// Only the first entry of initAddPages is used; a null or empty list shows nothing.
		if (ServerData.initAddPages != null && ServerData.initAddPages.Count > 0)
		{
			string text = ServerData.initAddPages[0];
			// Entries are matched by substring, and the VIP test runs before the PetGift test.
			if (text.Contains("VIP"))
			{
				Item item = ItemManager.instance.GetItem(ItemID.VIP宝石);
				// Players who own the VIP gem at level 3 or above skip the panel; for example, a
				// count of 1 with level 2 still sees it.
				if (item.Count > 0 && item.Level >= 3)
				{
					return;
				}
				UI_VIPShowPanel.Show();
			}
			else if (text.Contains("PetGift"))
			{
				if (checkShouldShowPetGift())
				{
					PetGiftUI.Show();
				}
			}
			else
			{
				// Any other entry is passed unchanged to JumpIntoGameType.
				AldeniaManager.instance.aldeniaSDK.JumpIntoGameType(text);
			}
		}
	}

	public void StartGame(UnityEngine.Object ob)
	{
		if (!isToogleOn)
		{
			ShowTip();
			return;
		}
		MusicManager.instance.TurnVolumeDown();
		MusicManager.instance.PlayBtnClick();
		SDKManager.instance.sdkInstance.ShowInitBanner(isFlag: false);
		int num;
		// The mode number is the button object's name from its eleventh character on. For example,
		// a name whose text after the first ten characters is 3 stores mode 3 in both game data
		// and LTUIInterface; a shorter name or a non-numeric suffix throws.
		GameDataManager.setVal(G_DataType.TEMPORARY_ENTER_GAME_MODEL, num = int.Parse(ob.name.Substring(10)));
		LTUIInterface.instance.gameModel = (GameModel)num;
		// The panel is hidden but kept. The scene object named Start must exist, because it
		// receives ZoomIn by message.
		UIManager.instance.HidePanel(UIPanelNames.MAINUI, destroy: false);
		UnityEngine.GameObject.Find("Start").SendMessage("ZoomIn");
		LTUIInterface.instance.OpenQhDiscountPage(1);
		Invoke("ShowPushPanel", 1.2f);
	}

	private void ShowPushPanel()
	{
	}

	public void OnClose()
	{
		MusicManager.instance.PlayBtnClick();
		SDKManager.instance.sdkInstance.ExitGame();
	}

	public void ShowActivity()
	{
		MusicManager.instance.PlayBtnClick();
		UIManager.instance.ShowPanel("ActivityPanel");
	}

	public void OnGiftBox()
	{
		MusicManager.instance.PlayGiftBag();
		PetGiftUI.Show();
	}

	public void OnclickUserPrivacy()
	{
		Debug.LogError("2222222");
		UserJumpAPI.jumpUserprivacyPage();
	}

	public void OnclickUserServer()
	{
		Debug.LogError("11111");
		UserJumpAPI.jumpUserServerPage();
	}

	private void RefreshPetGift()
	{
	}

	private bool checkShouldShowPetGift()
	{
		// Returns true as soon as any of the item ids 31 to 34 has a count of 0 or less, and false
		// only when all four are owned.
		for (int i = 0; i < 4; i++)
		{
			if (ItemManager.instance.GetItem((ItemID)(31 + i)).Count <= 0)
			{
				return true;
			}
		}
		return false;
	}

	public void OpenKefu()
	{
		MusicManager.instance.PlayBtnClick();
		KefuUI.Show();
	}

	public void OnSetupButtonClick()
	{
		if (!isToogleOn)
		{
			ShowTip();
			return;
		}
		MusicManager.instance.PlayBtnClick();
		if (setupPanel.activeSelf)
		{
			setupPanel.SetActive(value: false);
		}
		else
		{
			setupPanel.SetActive(value: true);
		}
	}

	public void OnSoundButtonClick()
	{
		// Flips both MusicManager's state and LTUIInterface.IsMute; the button sprite then follows
		// IsMusicOn after the flip.
		MusicManager.instance.Toogle();
		LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
		if (MusicManager.instance.IsMusicOn)
		{
			musicButton.normalSprite = "fm_youyin";
		}
		else
		{
			musicButton.normalSprite = "fm_jingyin";
		}
	}

	public void OnHelpButtonClick()
	{
		MusicManager.instance.PlayBtnClick();
		UIManager.instance.ShowPanel("HelpPanel");
	}

	public void OnAboutButtonClick()
	{
		MusicManager.instance.PlayBtnClick();
		UIManager.instance.ShowPanel("AboutPanel");
	}

	public void OnMoreGameButtonClick()
	{
		MusicManager.instance.PlayBtnClick();
		PaymentManager.instance.paymentSdk.startMoreGame();
	}

	public void GetNewActivity()
	{
		if (!isToogleOn)
		{
			ShowTip();
			return;
		}
		MusicManager.instance.PlayBtnClick();
		// When showActivityPage returns false, a tip reports that no activity is available.
		if (!AldeniaManager.instance.aldeniaSDK.showActivityPage(false))
		{
			UIManager.instance.showAlertTip("当前暂无活动");
		}
	}

	public void ShowDifficultChoice()
	{
		MusicManager.instance.PlayBtnClick();
		DifficultyChoice.Show(OpenEggFrom.主界面);
	}

	public void OnPet()
	{
		PetUI.Show();
	}

	public void OnVIP()
	{
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
			UI_VIPShowPanel.Show();
	}

	public void OnPetChangeListener(object sender, GameEvent evt)
	{
		// The cast expects only ItemCountChangeEvent on this event name; only items tagged pet
		// lead to RefreshPetGift.
		ItemCountChangeEvent itemCountChangeEvent = (ItemCountChangeEvent)evt;
		Item item = ItemManager.instance.GetItem(itemCountChangeEvent.itemId);
		if (item.tag == "pet")
		{
			RefreshPetGift();
		}
	}

	public void PlayWin()
	{
		MusicManager.instance.PlayWin();
	}

	[ContextMenu("显示翻牌")]
	public void ShowCardUI()
	{
		CardUI.Show(null);
	}

	public void ShowKefu()
	{
		MusicManager.instance.PlayBtnClick();
		KefuUI.Show();
	}

	public void ShowInputCode()
	{
		MusicManager.instance.PlayBtnClick();
		UIManager.instance.ShowPanel("InputCodeView");
	}

	public void ShowSignInPanel()
	{
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "打开签到界面按钮");
			UISignInPanel.Show(isReSignIn: false, isShowAd: true);
		}
	}

	public void ShowDownloadTips()
	{
		string message = "是否下载宠物包，\n获得全部游戏体验！";
		NoticeUI.Show(message, DownloadPets);
	}

	public void DownloadPets(bool result)
	{
		// Only a confirming answer starts the download check; false does nothing.
		if (result)
		{
			checkUnloadPet();
		}
	}

	private void checkUnloadPet()
	{
		// Without internet only an alert shows; otherwise loadAllPets runs as a coroutine.
		if (!PaymentManager.instance.paymentSdk.isHaveInternet)
		{
			UIManager.instance.showAlertTip("网络未连接");
		}
		else
		{
			StartCoroutine("loadAllPets");
		}
	}

	private IEnumerator loadAllPets()
	{
		// Walks item ids from 32 up to 30 plus the pet count and stops early once every model is
		// loaded; with 5 pets it visits ids 32 to 35.
		int i = 32;
		int petNum = PetManager.SharedPetManager().GetPetCount();
		while (!PetModelManager.SharedPetModelManager().IsAllPetLoaded() && i < 31 + petNum)
		{
			if (!PetModelManager.SharedPetModelManager().IsLoadPetModel(i))
			{
				DownloadPetUI.Show(i, 900, null);
				// Each missing model shows the download UI and is loaded by PetModelManager's own
				// coroutine, which this one waits for before moving to the next id.
				yield return PetModelManager.SharedPetModelManager().StartCoroutine("LoadPetAsset", i);
			}
			i++;
		}
		// The download button stays visible only while some model is still not loaded.
		DownloadPetsBtn.SetActive(!PetModelManager.SharedPetModelManager().IsAllPetLoaded());
	}

	private void CheckIosHandle()
	{
		// On iOS the close button is swapped for the restore button; on other platforms the
		// reverse.
		if (DataController.IsIos)
		{
			objCloseBtn.SetActive(value: false);
			objRecoverBtn.SetActive(value: true);
		}
		else
		{
			objRecoverBtn.SetActive(value: false);
			objCloseBtn.SetActive(value: true);
		}
	}

	public void OnClickRecoverBtn()
	{
		if (DataController.IsIos)
		{
			// A PlayerPrefs value of 1 means a restore has already run, and it blocks another one.
			if (PlayerPrefs.GetInt("Restore_Transcation", 0) == 1)
			{
				UIManager.instance.showAlertTip("已经恢复过应用内购买，请勿重复恢复！");
			}
			else
			{
				IOSSDKManager.instance.ShowIOSAlertView("恢复功能说明", "当游戏卸载又重新安装时，\n点击”恢复“按钮，\n可以恢复该苹果账号上购买过的永久性物品\n(如角色、宠物、VIP等），\n但不包含钻石、金币等消耗性物品和游戏进度。", "恢复", "关闭", delegate (string index)
				{
					// Only the answer 0 from the alert starts the restore; any other answer does
					// nothing.
					if (index.Equals("0"))
					{
						IOSPaymentManager.instance.restoreCompletedTransactions(delegate (bool result, int chargeId, string productIdentifier)
						{
							// The flag is set for every restored transaction, whatever its
							// product, before the product is matched.
							PlayerPrefs.SetInt("Restore_Transcation", 1);
							// Each product identifier maps to one grant; an unmatched identifier
							// only sets the flag.
							if (productIdentifier.Equals("com.joym.runaltraman.vip1"))
							{
								VipManager.instance.VipLevelUpToLevel(1);
								UIManager.instance.showAlertTip("黄金特权已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.vip2"))
							{
								VipManager.instance.VipLevelUpToLevel(2);
								UIManager.instance.showAlertTip("白金特权已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.vip3"))
							{
								VipManager.instance.VipLevelUpToLevel(3);
								UIManager.instance.showAlertTip("钻石特权已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.automfamily"))
							{
								// Role items start at id 100; with 3 roles, ids 100 to 102 are
								// added when missing and raised to level 1 when below it.
								int roleCount = RoleManager.instance.GetRoleCount();
								for (int i = 0; i < roleCount; i++)
								{
									Item item = ItemManager.instance.GetItem((ItemID)(100 + i));
									_ = RoleManager.instance.getRoleAttr(item.itemId);
									if (item.Count <= 0)
									{
										ItemManager.instance.AddItem(item.itemId);
									}
									if (item.Level < 1)
									{
										ItemManager.instance.UpgradeItemTo(item.itemId, 1);
									}
								}
								UIManager.instance.showAlertTip("奥特家族大礼包已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.pets"))
							{
								int petCount = PetManager.SharedPetManager().GetPetCount();
								for (int j = 0; j < petCount; j++)
								{
									// Pet items start at id 31, one per pet, and each is added
									// only when not owned.
									Item item2 = ItemManager.instance.GetItem(j + 31);
									if (item2.Count <= 0)
									{
										ItemManager.instance.AddItem(item2.itemId);
									}
								}
								UIManager.instance.showAlertTip("宠物大礼包已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.weapons"))
							{
								// Weapon ids run from 300 for RoleWeaponCount items, and each is
								// added only when its count is exactly 0.
								for (int k = 300; k < 300 + RoleWeaponManager.instance.RoleWeaponCount; k++)
								{
									if (ItemManager.instance.GetItem(k).Count == 0)
									{
										ItemManager.instance.AddItem(k);
									}
								}
								UIManager.instance.showAlertTip("武器大礼包已恢复");
							}
							else if (productIdentifier.Equals("com.joym.runaltraman.equipgift"))
							{
								for (int l = 0; l < EquipmentManager.instance.EquipCount; l++)
								{
									// Equipment ids start at 850, one per EquipCount, and each is
									// added when its count is 0 or less.
									int num = 850 + l;
									Item item3 = ItemManager.instance.GetItem(num);
									if (item3.Count <= 0)
									{
										ItemManager.instance.AddItem(num);
									}
								}
								UIManager.instance.showAlertTip("装备大礼包");
							}
						});
					}
				});
			}
		}
	}

	public void CheckLoginBtn()
	{
		// Both login buttons are hidden first; then at most one is shown, for a channel whose
		// login has not yet succeeded.
		objQihooLoginBtn.SetActive(value: false);
		objAnZhiLoginBtn.SetActive(value: false);
		if (GameDataManager.getCurrentChannel() == GameChannel.Qihoo && !DataController.s_Is_LoginSuccess)
		{
			objQihooLoginBtn.SetActive(value: true);
		}
		else if (GameDataManager.getCurrentChannel() == GameChannel.LianQu && !DataController.s_Is_LoginSuccess)
		{
			objAnZhiLoginBtn.SetActive(value: true);
		}
	}

	public void OnClickLoginBtn()
	{
		MusicManager.instance.PlayBtnClick();
		SDKManager.instance.sdkInstance.Login();
	}

	// The menu of the 3-D stage (the panel UIPanelNames.MAINUI): the coin and diamond bar, the role
	// sitting on the stage, and the endless-run button that leads to role select.
	public PlayerAssetUI m_PlayerAsset;

	/// <summary>
	/// PlayLogoAnim replays this tween from its start each time the menu opens with a model
	/// refresh.
	/// </summary>
	public TweenScale m_LogoTween;

	/// <summary>Opens the menu; with refreshModel the current role is put on the stage and the logo plays.</summary>
	public static void Show(bool refreshModel)
	{
		GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.MAINUI);
		instance.SelfOnEnable();
		// Without refreshModel the stage keeps whatever model it had.
		if (refreshModel)
		{
			instance.RefreshModel();
			instance.PlayLogoAnim();
		}
	}

	/// <summary>The show index of the role the menu was last opened at (a role's weapon or wing screen returns to it).</summary>
	public int ShowIndex = 1;

	/// <summary>
	/// Opens the menu at the role of show index showIndex (0 keeps the last one). isShow false only records the
	/// index; fromSubPanel (back from a role's weapon or wing screen) puts that role's model back on the stage.
	/// </summary>
	public static void Show(bool refreshModel, bool isShow, int showIndex, bool fromSubPanel = false)
	{
		if (isShow)
		{
			// fromSubPanel alone is enough to refresh the model, even when refreshModel is false.
			Show(refreshModel || fromSubPanel);
		}
		// The index is recorded even when the panel is not shown, but only once instance exists;
		// for example, Show(false, false, 3) only sets ShowIndex to 3.
		if (instance != null && showIndex != 0)
		{
			instance.ShowIndex = showIndex;
		}
	}

	/// <summary>Runs call only when the current role is owned; otherwise the player is told to unlock it.</summary>
	public void checkRoleAvailable(CallBack_Void call)
	{
		RoleAttr role = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
		// A role that cannot be found counts as not owned.
		if (role != null && role.isGet())
		{
			call();
		}
		else
		{
			UIManager.instance.showAlertTip("请先解锁角色!");
		}
	}

	public void PlayLogoAnim()
	{
		// Resetting first makes the tween play from its beginning every time instead of staying at
		// its end.
		m_LogoTween.ResetToBeginning();
		m_LogoTween.PlayForward();
	}

	/// <summary>The current role sits on the menu stage.</summary>
	public void RefreshModel()
	{
		// The model, the IsShowBear2 check and the sitting pose all use cur_RoleId, so it must be
		// set before this call.
		DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
		DemoSceneManager.Instance.IsShowBear2(RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId));
		DemoSceneManager.Instance.PlaySit(RoleManager.instance.cur_RoleId);
	}

	/// <summary>The endless-run button: role select with an owned role.</summary>
	public void OnClickStartGameEndLess()
	{
		if (!isToogleOn)
		{
			ShowTip();
			return;
		}
		MusicManager.instance.PlayButtonClick();
		AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "无尽模式按钮", "");
		GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.MAINUI, false);
		// Competition and challenge state are cleared so that role select starts a plain endless
		// run.
		CompetitionUI.Is_JoinCompetition = false;
		ChallengeManager.instance.m_ChallengeType = ChallengeType.无;
		// When the current role is not owned, it falls back to role id 100 before the model is
		// refreshed.
		if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
		{
			RoleManager.instance.cur_RoleId = 100;
		}
		RefreshModel();
		RoleUI.Show(-1);
	}
}
