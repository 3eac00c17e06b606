/*
 * Runs a tap-to-hit monster minigame panel. A static Show call leads to initPage, which reads
 * KillBeastManager's beast index, health, reward flag and refresh timestamps. From those it lays
 * out either a living beast or a defeated one with its chest. Update polls several per-frame
 * timers: speech-bubble rotation, the refresh countdown, swipe input, the combo window, the hammer
 * return and the coin roller. Each hit goes through appearKniefLight and attackBeast, which lower
 * the manager's health and on zero start the death shake and blink. Public entry points then move
 * the chest through unlock, open and the reward panel, after which a countdown of CYCLE_TIME
 * milliseconds leads refreshPage to the next beast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIKillBeastPanel : MonoBehaviour
{
		/// <summary>
		/// When true, Update turns left and right mouse clicks into hits, and checkTouchPos accepts
		/// a swipe starting anywhere on screen.
		/// </summary>
		public bool isTest = true;

		/// <summary>
		/// Panel key passed to UIManager by Show and Hide.
		/// </summary>
		const string Name = "UIKillBeastPanel";
		/// <summary>
		/// Set in Awake; the static Show and other callers reach the panel only through this
		/// reference.
		/// </summary>
		public static UIKillBeastPanel instance;

	
		/// <summary>
		/// Seconds that blinkBeastIcon keeps stayFlag set after a hit; once it elapses, stayFlag
		/// and clickDisable are both cleared, so the next swipe or red-button hit can land.
		/// </summary>
		[UniName ("攻击间隔")]public float attackInterval = 0.1f;

		/// <summary>
		/// Bounds of the rectangle, in the centred virtual units produced by checkTouchPos, where a
		/// swipe must begin to count.
		/// </summary>
		public float TouchLeft = -325f;
		public float TouchRight = 325f;
		public float TouchUp = 360f;
		public float TouchBottom = -280f;

		/// <summary>
		/// Both axes scale by Screen.height, which maps pixels onto a virtual screen 1280 units
		/// tall and keeps x and y in the same units; on a 720-pixel-high screen the factor is about
		/// 1.778.
		/// </summary>
		private float screenXScale = 1280f / (float)Screen.height;
		private float screenYScale = 1280f / (float)Screen.height;
		/// <summary>
		/// True from an accepted touch Began until its Ended phase, which is when the swipe turns
		/// into a hit.
		/// </summary>
		private bool movingFlag = false;

		/// <summary>
		/// TextChangeTime is the number of seconds before the bubble picks a new line on its own;
		/// WordChangeTime is the pause between restarting the bubble tween and showing the new
		/// text.
		/// </summary>
		[UniName("台词时间间隔")]public float TextChangeTime = 3f;
		[UniName("台词空白时间")]public float WordChangeTime = 0.2f;

		public UISlider HealthSlider;
		public GameObject SliderFore;
		public GameObject AttackTipsContainer;
		public GameObject AttackLabPrefab;
		public GameObject BeastCoinPrefab;

		private List<AttackTipsLabel> attackLabs = new List<AttackTipsLabel> ();

		public TweenAlpha BeastTACurve;
		public GameObject BeastRewardsContainer;
		public GameObject BeastRewardItemPrefab;
		public GameObject BeastGameObj;

		public UISprite BIcon;
		[UniName("受伤抖动幅度")]public Vector3 ShakePos = new Vector3 (0f, 0.04f, 0f);
		[UniName("受伤抖动时间")]public float ShakeTime = 0.5f;
		[UniName("死亡抖动幅度")]public Vector3 BeastDiePos = new Vector3 (0.02f, 0, 0);
		[UniName("死亡抖动时间")]public float BeastDieTime = 2f;
		/// <summary>
		/// Refresh cycle in milliseconds, compared against TimeSpan.TotalMilliseconds; the video
		/// buttons can shorten it for the current panel.
		/// </summary>
		int CYCLE_TIME = 0;
		/// <summary>
		/// Number of hide/show cycles in beastBlink; the final cycle uses lastBinkInterval instead
		/// of BlinkInterval.
		/// </summary>
		[UniName("死亡隐现次数")]public int BlinkCount = 3;
		[UniName("死亡隐现间隔")]public float BlinkInterval = 0.2f;
		[UniName("死亡时最后一次闪现间隔")]public float lastBinkInterval = 0.2f;
		/// <summary>
		/// Set by blinkBeastIcon for attackInterval seconds; while it is set, onTouchScreen ignores
		/// new touch starts.
		/// </summary>
		bool stayFlag = false;

		/// <summary>
		/// Both arrays are indexed by CurBeastIndex, so each needs an entry for every beast index
		/// the manager can reach.
		/// </summary>
		[UniName("普通大小")]public int[] ScaleNormals;
		[UniName("阴影大小")]public int[] ScaleBlacks;
		public UILabel HealthLabel;
		public UILabel BeastName;
		public UISprite BeastQuality;
		public TweenScale TsCurveTextBox;

		public UILabel BeastTextLbl;
		public UILabel labBtnFunc;
		public GameObject QuestionLab;
		public string[] BeastText;
		bool showTextFlag = true;
		public TweenPosition TpCurveBeastIcon;
		public TweenScale TsCurveTextBoxAtFirst;

		public GameObject ChestModelPrefab;
		public Transform ChestModelPos;
		public TweenPosition TpCurveChest;
		public TweenScale TsCurveChest;
		public GameObject ChestEffect;

		public UILabel CurAttackCount;
		public UILabel TotalAttackCount;
		public UILabel TimeLabel;
		public GameObject RightPart;
		public UILabel TopText;
		public UILabel MidText;
		public UILabel MidTimeLab;
		public BeastSpriteAni RedBtnAni;

		[UniName("Great/Perfect停留时间")]public float GreatTipsShowTime = 0.5f;
		[UniName("连击时限")]public float ComboTime = 3f;
		public GameObject GreatTips;
		public GameObject PerfectTips;
		public GameObject Star_Bomb;
		/// <summary>
		/// Counts hits that arrive less than ComboTime apart; the label shows comboCount - 1, so
		/// the first hit shows nothing.
		/// </summary>
		private int comboCount = 0;
		private bool isComboing = false;

		public GameObject ComboTips;
		public TweenScale ComboTipsTsCurve;
		public UILabel ComboCountLab;
		public RotateNumAniV2[] RotateAnis;

		public GameObject HammerIdle;
		public GameObject HammerAttack;
		bool isHammerAttack = false;
		public GameObject HammerEffectObj;

		[UniName("屏幕抖动幅度")]public Vector3 PanelShakePos = new Vector3 (0.02f, 0.02f, 0f);
		[UniName("屏幕抖动时间")]public float PanelShakeTime = 0.2f;
		public float HammerBackTime = 0.4f;

		public GameObject GuidUI;
		public GameObject Finger;
		public UILabel GuidTips;
		public TweenPosition GuidIconTpCurve;
		public GameObject GuidContent;
		public UISprite GuidBg;
		public float GuidShowTime = 2f;
		bool timeFlag = false;
		bool guidEnd = false;


		/// <summary>
		/// Defaults only; initBeastAttr replaces both from ScaleNormals and ScaleBlacks for the
		/// current beast.
		/// </summary>
		int tNormalScale = 360;
		int tBlackScale = 500;

		GameObject tempChestModel;
		Animator chestAniCtr;

		KillBeastManager beastMgr;
		KillBeastConfig beastCfg;
		bool chestIsOpening = false;

		int clickCount = 0;

		/// <summary>
		/// Decides what OnClickChest does: None ignores the click, Preview opens a read-only reward
		/// list and Open starts the chest-opening animation.
		/// </summary>
		private enum clickType
		{
				None,
				Preview,
				Open
		}

		clickType clickFlag;

		List<BeastDropItem> rewardsList = new List<BeastDropItem> ();
		int tempBlinkCount;
		/// <summary>
		/// Pool of floating coin tips; ShowCoinNumTips reuses any entry reporting Available before
		/// creating a new one.
		/// </summary>
		List<BeastCoinTips> coinTipsLit = new List<BeastCoinTips> ();

		float tempComboTime;
		float tempHammerTime;

		/// <summary>
		/// lastCoinNum is the value the digit rollers show, and curCoinNum is the target;
		/// rollCoinNums closes the gap a step per frame.
		/// </summary>
		int lastCoinNum;
		int curCoinNum;

		/// <summary>
		/// Shared between ShowContent and OnRedBtnClick: a click sets it to cut the typed guide
		/// text short, and ShowContent sets it when typing finishes.
		/// </summary>
		bool isBreak = false;

		/// <summary>
		/// Blocks red-button hits; OnRedBtnClick sets it after each hit, blinkBeastIcon clears it,
		/// and it stays set while the beast is dead.
		/// </summary>
		bool clickDisable = false;

		private void Awake ()
		{
				instance = this;
		}

		void Start ()
		{
				GameEventDispatcher.addListener ("ItemCountChangeEvent", onItemCountChange);

		}

		void Destroy ()
		{
				GameEventDispatcher.removeListener ("ItemCountChangeEvent", onItemCountChange);
		}

		/// <summary>
		/// initPage runs on the static instance, so Awake must already have assigned it by the time
		/// ShowPanel returns.
		/// </summary>
		public static void Show (int depth = 0)
		{
				UIManager.instance.ShowPanel (Name, depth);
				instance.initPage ();
		}

		public static void Hide ()
		{
				UIManager.instance.HidePanel (Name, false);
		}

		/// <summary>
		/// Each frame advances the bubble timer, the countdown (only while timeFlag is set), swipe
		/// input, the combo window, the hammer return delay and the coin roller, in that order.
		/// </summary>
		void Update ()
		{
				if (showTextFlag) {
						tempTextTime -= Time.deltaTime;
						if (tempTextTime <= 0f) {
								showBeastText ();
						}
				}

				if (timeFlag) {
						timeCount ();
				}

				onTouchScreen ();
				recordComboTime ();
				// The hammer stays in its attack pose for HammerBackTime seconds after the last
				// hit; each new hit resets that timer in attackBeast.
				if (isHammerAttack) {
						tempHammerTime -= Time.deltaTime;
						if (tempHammerTime <= 0) {
								hammerBack ();
								isHammerAttack = false;
						}
				}
				rollCoinNums ();

				if (isTest) {
						if (Input.GetMouseButtonDown (0)) {
								appearKniefLight (true);
						} else if (Input.GetMouseButtonDown (1)) {
								appearKniefLight (false);

						}
				}
		}

		private void initPage ()
		{

        // Starts with both video buttons hidden and the attack button shown; initBeastAttr later
        // calls SetVideoBtn to set them for the actual state.
        objAndroidVideoBtn.SetActive(false);
        objIosVideoBtn.SetActive(false);
        objAttackBtn.SetActive(true);

        beastMgr = KillBeastManager.instance;

				// CYCLE_TIME must be read before initRefreshTime, which compares elapsed time
				// against it, and beginTime is read afterwards because initRefreshTime may rewrite
				// LastRecoverTime.
				CYCLE_TIME = beastMgr.GetRefreshCycleTime ();

				BeastGameObj.SetActive (true);
				initRefreshTime ();

				beginTime = beastMgr.LastRecoverTime;
	
				tempTextTime = TextChangeTime;

				// The first line is always BeastText[0]; changeBeastText then replaces it with a
				// random line after WordChangeTime.
				BeastTextLbl.text = BeastText [0];
				labBtnFunc.text = "点击按钮攻击怪物";
				TsCurveTextBoxAtFirst.gameObject.SetActive (true);
				TsCurveTextBoxAtFirst.ResetToBeginning ();
				TsCurveTextBoxAtFirst.PlayForward ();

				StartCoroutine ("changeBeastText");
				StartCoroutine (ChangeButtonFuncLabel ());

				// Per-visit counters start from zero, so TryShowGiftPage counts clicks from the
				// start of each visit.
				comboCount = 0;
				clickCount = 0;
				stayFlag = false;
				isComboing = false;
				tempComboTime = ComboTime;
				ComboTips.SetActive (false);
				Star_Bomb.SetActive (false);

				if (!beastMgr.BeastTutorialEnd) {
						showGuidTip ();
				}

				initBeastAttr ();

				// Grants the activity value only on the first entry of the day and then stamps the
				// entry time so later entries skip it.
				if (beastMgr.IsFirstEnterBeastToday()) {
					ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.PlayingBossGame);
						beastMgr.LastEnterBeastGame = System.DateTime.Now;
				}
				chestIsOpening = false;
		}

		/// <summary>
		/// Swaps the button hint to its second text three seconds after the page opens.
		/// </summary>
		IEnumerator ChangeButtonFuncLabel ()
		{
				yield return new WaitForSeconds (3.0f);
				{
						labBtnFunc.text = "快速点击获得金币";
				}
		}



        /// <summary>
        /// Three gates must all pass: a config exists, a roll of 0 to 99 falls below showRate
        /// (showRate 30 gives a 30% chance), and clickCount equals showTimes exactly. A given visit
        /// therefore gets one chance, on that single click; the equipment gift is also skipped when
        /// all equipment is owned or the gift was bought.
        /// </summary>
        private void TryShowGiftPage(int clickCount)
        {
            ShowGiftItem config = ShowGiftsBoxManager.Instance.GetUIKillBeastPageConfig();
            if (config == null)
                return;
			int r = UnityEngine.Random.Range(0, 100);
			if (r >= config.showRate)
				return;
            if (config.showTimes != clickCount)
                return;
            switch (config.giftType)
            {
                case ShowGiftItemType.FamilyRecommendPage:
                    FightGiftUI.Show(EnterGifType.family, -1, null);
                    break;
                case ShowGiftItemType.EquipGiftPage:
                    bool isAllEquip = EquipmentManager.instance.IsGetAllEquip();
                    bool isGiftHasBuy = EquipmentManager.instance.IsEquipGiftHasBuy();
                    if (isAllEquip || isGiftHasBuy)
                        break;
                    UIManager.instance.ShowPanel("EquipGiftPanel",1500);
                    break;
            }
        }

        /// <summary>
        /// If more than CYCLE_TIME milliseconds have passed since the last recovery and the reward
        /// was taken, the page advances to the next beast and restarts the clock. If the time
        /// passed but the chest is still unopened, nothing changes. For example, with a 3,600,000
        /// ms cycle and a recovery 4,000 s ago, 4,000,000 exceeds the cycle and refreshPage runs
        /// only when HasGotCurReward is true.
        /// </summary>
        private void initRefreshTime ()
		{
				DateTime lastRecoverTime = beastMgr.LastRecoverTime;
				TimeSpan tsp = DateTime.Now - lastRecoverTime;
				double diffTime = tsp.TotalMilliseconds;
				if (diffTime > CYCLE_TIME) {
						if (beastMgr.HasGotCurReward) {
								refreshPage ();
								beastMgr.LastRecoverTime = DateTime.Now;
								beastMgr.StartRefreshTimeCount = false;
						}
				} else {
						beastMgr.StartRefreshTimeCount = true;
						// This writes back the same moment and marks the countdown as running.
						beastMgr.LastRecoverTime = DateTime.Now.AddMilliseconds (-diffTime);
				}
		}

		/// <summary>
		/// The step is 39 per frame when the gap exceeds 20 and 9 otherwise, clamped at the target;
		/// rolling from 100 to 150 shows 139, then 148, then 150.
		/// </summary>
		private void rollCoinNums ()
		{
				if (lastCoinNum < curCoinNum) {
						MusicManager.instance.PlayCoinChange ();
						int diffNum = curCoinNum - lastCoinNum;
						int rolledNum;

						if (diffNum > 20) {
								rolledNum = 39;
						} else {
								rolledNum = 9;
						}
						lastCoinNum += rolledNum;
						if (lastCoinNum > curCoinNum) {
								lastCoinNum = curCoinNum;
						}
						ShowCoinNums (lastCoinNum);
				}
		}

		float tempTextTime;

		/// <summary>
		/// When ComboTime passes without a hit, the combo resets and the beast's normal icon and
		/// scale replace the hurt icon that attackBeast set.
		/// </summary>
		private void recordComboTime ()
		{
				if (isComboing) {
						tempComboTime -= Time.deltaTime;
						if (tempComboTime <= 0) {
								isComboing = false;
								comboCount = 0;
								ComboTips.SetActive (false);
								BIcon.spriteName = beastCfg.BeastIcon;
								int tempScale = ScaleNormals [beastMgr.CurBeastIndex];
								BIcon.SetMaxScale (tempScale);
						}
				}
		}

		/// <summary>
		/// The index is incremented before GetBeastConfig is called, so the health refill comes
		/// from the new beast's config; no wrap is applied here.
		/// </summary>
		private void refreshPage ()
		{
				beastMgr.CurBeastIndex++;
				beastMgr.HasGotCurReward = false;
				beastMgr.CurBeastHealth = beastMgr.GetBeastConfig ().BeastHealth;

				BeastTACurve.ResetToBeginning ();
				BeastTACurve.enabled = false;
				comboCount = 0;
				isComboing = false;
				tempComboTime = ComboTime;
				ComboTips.SetActive (false);
				Star_Bomb.SetActive (false);

				initBeastAttr ();
		}

		/// <summary>
		/// Draws the health bar from the manager's health. Once health is zero it switches the
		/// chest animator to its opened state or, if the reward is still pending, to its unlock
		/// state with the chest tweens.
		/// </summary>
		private void refreshBeast ()
		{
				int max = beastCfg.BeastHealth;
				int cur = beastMgr.CurBeastHealth;
				HealthLabel.text = cur + "/" + max;
				// Multiplying by 1f forces float division; for example 30 of 120 gives 0.25 rather
				// than integer zero.
				HealthSlider.value = cur * 1f / max;

    HammerEffectObj.SetActive(false);

				if (beastMgr.CurBeastHealth <= 0) {
						RightPart.SetActive (false);
						SliderFore.SetActive (false);
						RedBtnAni.enabled = false;
						TopText.gameObject.SetActive (!beastMgr.HasGotCurReward);

						if (beastMgr.HasGotCurReward) {
								chestAniCtr.SetTrigger ("HasOpened");
								clickFlag = clickType.None;
						} else {
								chestAniCtr.SetTrigger ("IsUnlock");
								ChestEffect.SetActive (true);
								TpCurveChest.ResetToBeginning ();
								TpCurveChest.PlayForward ();
								TsCurveChest.ResetToBeginning ();
								TsCurveChest.PlayForward ();
						}
				}
		}

		/// <summary>
		/// Builds the page for one of three states: dead with the reward taken, dead with the
		/// reward pending, or alive. When the reward was taken, it shows a black silhouette of the
		/// next beast, runs the countdown and offers the video button. When the reward is pending,
		/// it waits on the chest with no countdown. When the beast is alive, it shows the normal
		/// fight layout with the chest in preview mode.
		/// </summary>
		void initBeastAttr ()
		{
				beastCfg = beastMgr.GetBeastConfig ();

				tNormalScale = ScaleNormals [beastMgr.CurBeastIndex];
				tBlackScale = ScaleBlacks [beastMgr.CurBeastIndex];
				// The chest model is rebuilt before the branches because refreshBeast, called at
				// the end, drives its animator.
				createChestModel ();
				// Display and target start equal so rollCoinNums does not animate the existing
				// balance on entry.
				int tempCoin = ItemManager.instance.GetItem (ItemID.Empyrean_Coin).Count;
				InitCoinsNum (tempCoin);
				lastCoinNum = tempCoin;
				curCoinNum = tempCoin;


				if (beastMgr.CurBeastHealth <= 0) {
						showTextFlag = false;
						TsCurveTextBox.gameObject.SetActive (false);

						RightPart.SetActive (false);
						SliderFore.SetActive (false);
						RedBtnAni.enabled = false;

						TpCurveBeastIcon.enabled = false;

						clickDisable = true;

						HammerIdle.SetActive (false);
						HammerAttack.SetActive (false);

						if (beastMgr.HasGotCurReward) {
								BIcon.spriteName = beastMgr.GetNextBeastConfig ().BeastIcon;
								BIcon.SetMaxScale (tBlackScale);

								BIcon.color = Color.black;
								QuestionLab.SetActive (true);
								TopText.gameObject.SetActive (false);
								MidText.gameObject.SetActive (true);
								ChestEffect.SetActive (false);
								chestAniCtr.SetTrigger ("HasOpened");

								beastMgr.StartRefreshTimeCount = true;
            SetVideoBtn(true);
        } else {
								BIcon.spriteName = "";
								QuestionLab.SetActive (false);
								TopText.gameObject.SetActive (true);
								MidText.gameObject.SetActive (false);
								ChestEffect.SetActive (true);
								beastMgr.StartRefreshTimeCount = false;
            SetVideoBtn(false);
        }
				} else {

						showTextFlag = true;
						TsCurveTextBox.gameObject.SetActive (true);

						RightPart.SetActive (true);
						BIcon.spriteName = beastCfg.BeastIcon;
						BIcon.SetMaxScale (tNormalScale);
						BIcon.color = Color.white;
						BeastName.text = beastCfg.BeastName;
						BeastQuality.spriteName = getSpriteName (beastCfg.BeastQuality);
						SliderFore.SetActive (true);

						RedBtnAni.enabled = true;
						QuestionLab.SetActive (false);
						TopText.gameObject.SetActive (false);
						MidText.gameObject.SetActive (false);

						HammerIdle.SetActive (true);
						HammerAttack.SetActive (false);
						isHammerAttack = false;
						tempHammerTime = HammerBackTime;

						TpCurveChest.ResetToBeginning ();
						TpCurveChest.enabled = false;
						TsCurveChest.ResetToBeginning ();
						TsCurveChest.enabled = false;
						ChestEffect.SetActive (false);

						TpCurveBeastIcon.enabled = true;

						clickDisable = false;

						beastMgr.StartRefreshTimeCount = false;
						clickFlag = clickType.Preview;
          SetVideoBtn(false);
        }

				// The countdown runs in Update only when the manager says it is counting, which
				// the branches above have just decided.
				timeFlag = beastMgr.StartRefreshTimeCount;

				refreshBeast ();
		}

		/// <summary>
		/// Replaces the chest instance under ChestModelPos and rebinds chestAniCtr to the new
		/// instance's Animator; the previous instance is destroyed only if it is still active.
		/// </summary>
		void createChestModel ()
		{
				if (tempChestModel && tempChestModel.activeSelf) {
						UnityEngine.Object.Destroy (tempChestModel);
				}

				tempChestModel = UnityEngine.Object.Instantiate (ChestModelPrefab) as GameObject;
				tempChestModel.transform.parent = ChestModelPos;
				tempChestModel.transform.ResetTransform ();
				chestAniCtr = tempChestModel.GetComponent<Animator> ();
		}

		private Vector3 lastPos;
		private Vector3 nowPos;


		/// <summary>
		/// A swipe starts only on the first touch's Began phase, inside the touch rectangle and
		/// outside the stayFlag window; its Ended phase fires one hit, with the side taken from
		/// judgeFinger.
		/// </summary>
		private void onTouchScreen ()
		{
				if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began && !movingFlag && !stayFlag) {
						lastPos = Input.GetTouch (0).position;
						movingFlag = checkTouchPos (lastPos);
				}

				if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended && movingFlag) {
						nowPos = Input.GetTouch (0).position;
						movingFlag = false;
            appearKniefLight(judgeFinger() < 0);
				}
		}

		/// <summary>
		/// Editor helper that moves beginTime so that only 2,000 ms of the cycle remain: diffTime
		/// becomes CYCLE_TIME - 2000, so remainTime is 2000.
		/// </summary>
		[ContextMenu ("改变刷新时间")]
		public void ChangeRereshTime ()
		{
				beginTime = System.DateTime.Now.AddMilliseconds (-CYCLE_TIME + 2000);
		}

		/// <summary>
		/// Swipes are refused until the tutorial ends. The position is centred horizontally on the
		/// screen middle and shifted down by 640, so the screen centre maps to the origin. On a
		/// 1280x720 screen, a touch at (640, 360) maps to (0, 0). Because &amp;&amp; binds tighter
		/// than ||, isTest accepts any position.
		/// </summary>
		private bool checkTouchPos (Vector3 _pos)
		{
				if (!beastMgr.BeastTutorialEnd) {
						return false;
				}
				bool canPass = false;
				Vector3 _fixPos = new Vector3 ((_pos.x - Screen.width * 0.5f) * screenXScale, _pos.y * screenYScale - 640f, 0f);

				if (_fixPos.x >= TouchLeft && _fixPos.x <= TouchRight && _fixPos.y >= TouchBottom && _fixPos.y <= TouchUp || isTest) {
						canPass = true;
				}

				return canPass;
		}

		/// <summary>
		/// Does nothing once the beast is dead. Each hit deals exactly 1 damage and restarts the
		/// bubble text. clickCount is incremented before the gift check, so the first hit counts as
		/// 1.
		/// </summary>
		private void appearKniefLight (bool isLeft = true)
		{
				if (beastMgr.CurBeastHealth <= 0) {
						return;
				}

				MusicManager.instance.PlayKnifeSound ();

				showBeastText ();
				int hurt = 1;
        clickCount++;
        TryShowGiftPage(clickCount);
        attackBeast (hurt);
		}

		/// <summary>
		/// Returns -1 for a swipe toward lower-left or upper-right and 1 for upper-left or
		/// lower-right, based on the signs of the x and y deltas.
		/// </summary>
		private int judgeFinger ()
		{
				int dir = -1;
				if (nowPos.x - lastPos.x < 0) {
						dir = nowPos.y - lastPos.y < 0 ? -1 : 1;

				} else {
						dir = nowPos.y - lastPos.y > 0 ? -1 : 1;
				}
				return dir;
		}

		/// <summary>
		/// Health is clamped at zero. A killing hit clears the hammer and starts the death
		/// sequence; any other hit spawns two drop items, shows the hurt icon and swings the
		/// hammer.
		/// </summary>
		private void attackBeast (int hurt)
		{
				if (beastMgr.CurBeastHealth <= 0) {
						return;
				}

				beastMgr.CurBeastHealth = beastMgr.CurBeastHealth - hurt;
				if (beastMgr.CurBeastHealth < 0) {
						beastMgr.CurBeastHealth = 0;
				}
				StartCoroutine ("blinkBeastIcon");

				HealthLabel.text = beastMgr.CurBeastHealth + "/" + beastCfg.BeastHealth;
				HealthSlider.value = beastMgr.CurBeastHealth * 1f / beastCfg.BeastHealth;
				if (HealthSlider.value <= 0f) {
						SliderFore.SetActive (false);
				}
				if (beastMgr.CurBeastHealth <= 0) {
						HammerIdle.SetActive (false);
						HammerAttack.SetActive (false);

          HammerEffectObj.SetActive(false);
          showBeastDie ();

        } else {
						for (int i = 0; i < 2; i++) {
								showDropReward ();
						}

						BIcon.spriteName = beastCfg.BeastHurtIcon;
						BIcon.SetMaxScale (tNormalScale);
						HammerIdle.SetActive (false);
						HammerAttack.SetActive (true);
						resetHammerAni ();
						tempHammerTime = HammerBackTime;
						isHammerAttack = true;

						// Logs when health lands exactly on 80%, 50% or 20% of the maximum after
						// integer truncation; for a 50-health beast those are 40, 25 and 10.
						if (beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.8f) || beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.5f) || beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.2f)) {
								string tagName = beastCfg.BeastId + "_" + beastMgr.CurBeastHealth;
								AldeniaManager.instance.logSender.SendPageLog (false, "打怪兽界面", "攻击怪兽", "怪兽ID_当前血量__" + tagName);
						}
				}
				// The combo counts the killing hit as well, because this runs after either branch.
				isComboing = true;
				tempComboTime = ComboTime;
				showComboTips ();
		}

		/// <summary>
		/// Restores the idle hammer only while the beast is alive, so a killing hit leaves both
		/// hammer objects hidden.
		/// </summary>
		private void hammerBack ()
		{
				if (beastMgr.CurBeastHealth > 0) {
						HammerAttack.SetActive (false);
						HammerIdle.SetActive (true);
				}
		}

		/// <summary>
		/// The label shows hits after the first. A displayed count that is a multiple of 30 gets
		/// Perfect, and any other multiple of 10 gets Great; for example, comboCount 11 shows 10
		/// with Great, and 31 shows 30 with Perfect. stayGreatTips hides both again.
		/// </summary>
		private void showComboTips ()
		{
				comboCount++;
				if (comboCount >= 2) {
						ComboTips.SetActive (true);
						ComboCountLab.text = (comboCount - 1) + "";
						ComboTipsTsCurve.ResetToBeginning ();
						ComboTipsTsCurve.PlayForward ();
						if ((comboCount - 1) % 10 == 0) {
								if ((comboCount - 1) % 30 == 0) {
										PerfectTips.SetActive (true);
										PerfectTips.GetComponent<TweenScale> ().ResetToBeginning ();
										PerfectTips.GetComponent<TweenScale> ().PlayForward ();
								} else {
										GreatTips.SetActive (true);
										GreatTips.GetComponent<TweenScale> ().ResetToBeginning ();
										GreatTips.GetComponent<TweenScale> ().PlayForward ();
								}
						}
				}
		}

		/// <summary>
		/// Plays the hurt sound (the death variant when health is zero) and shakes the beast, then
		/// lifts the input locks after attackInterval.
		/// </summary>
		private IEnumerator blinkBeastIcon ()
		{
				stayFlag = true;

				MusicManager.instance.PlayHurtSound (beastMgr.CurBeastHealth <= 0);

				iTween.ShakePosition (BeastGameObj, ShakePos, ShakeTime);
				yield return new WaitForSeconds (attackInterval);
				stayFlag = false;
				clickDisable = false;
		}

		/// <summary>
		/// Each call instantiates a fresh reward item under the container; nothing here pools or
		/// removes them.
		/// </summary>
		private void showDropReward ()
		{
				GameObject tempReward = NGUITools.AddChild (BeastRewardsContainer, BeastRewardItemPrefab);
				BeastDropItem tempDropItem = tempReward.GetComponent<BeastDropItem> ();
				tempDropItem.Show ();
		}

		/// <summary>
		/// Hides the speech bubble and starts the fade tween, a long death shake and the blink
		/// coroutine together.
		/// </summary>
		private void showBeastDie ()
		{
				AldeniaManager.instance.logSender.SendPageLog (false, "打怪兽界面", "成功击杀怪兽", "怪兽ID_" + beastCfg.BeastId);
				showTextFlag = false;
				TsCurveTextBox.gameObject.SetActive (false);
				TpCurveBeastIcon.enabled = false;

				iTween.ShakePosition (BeastGameObj, BeastDiePos, BeastDieTime);
				BeastTACurve.ResetToBeginning ();
				BeastTACurve.PlayForward ();

				tempBlinkCount = BlinkCount;
				StartCoroutine ("beastBlink");
		}

		/// <summary>
		/// Each pass hides the beast and then shows it again, so it always ends visible. With
		/// BlinkCount 3 and both intervals 0.2 s, the passes take 0.4 s each, 1.2 s in total.
		/// </summary>
		private IEnumerator beastBlink ()
		{
				while (tempBlinkCount > 0) {
						if (tempBlinkCount > 1) {
								yield return new WaitForSeconds (BlinkInterval);
								BeastGameObj.SetActive (false);
								yield return new WaitForSeconds (BlinkInterval);
								BeastGameObj.SetActive (true);
						} else {
								yield return new WaitForSeconds (lastBinkInterval);
								BeastGameObj.SetActive (false);
								yield return new WaitForSeconds (lastBinkInterval);
								BeastGameObj.SetActive (true);
						}
						tempBlinkCount--;
				}
		}

		/// <summary>
		/// refreshBeast sees zero health here and switches the view to the chest.
		/// </summary>
		public void OnBeastDisappear ()
		{
				refreshBeast ();
				TpCurveBeastIcon.enabled = false;

				if (!beastMgr.ShowEnterTips) {
						beastMgr.ShowEnterTips = true;
				}
		}

		DateTime beginTime;
		int remainTime;

		/// <summary>
		/// If the clock ran backwards or more than a full cycle has passed, beginTime restarts from
		/// now. On reaching zero it advances the beast. Example: with a 7,200,000 ms cycle and
		/// 3,725,000 ms elapsed, 3,475,000 ms remain, shown as 00:57:55.
		/// </summary>
		private void timeCount ()
		{

				TimeSpan tsp = DateTime.Now - beginTime;
				int diffTime = (int)tsp.TotalMilliseconds;

				if (diffTime < 0 || diffTime > CYCLE_TIME) {
						beginTime = System.DateTime.Now;
				}

				remainTime = CYCLE_TIME - diffTime;
				if (remainTime <= 0) {
						beastMgr.LastRecoverTime = DateTime.Now;
						beastMgr.StartRefreshTimeCount = false;
						timeFlag = false;

						refreshPage ();
				}
				int hour = remainTime / 3600000;
				int min = (remainTime / 60000) % 60;
				int sec = (remainTime / 1000) % 60;
				MidTimeLab.text = hour.ToString ("D2") + ":" + min.ToString ("D2") + ":" + sec.ToString ("D2");
		}

		/// <summary>
		/// Reuses the first available pooled tip; a new one is created and added to the pool only
		/// when none is free.
		/// </summary>
		public void ShowCoinNumTips (int num, Vector3 fromPos)
		{
				foreach (BeastCoinTips lab in coinTipsLit) {
						if (lab.Available) {
								lab.FromPos = fromPos;
								lab.Show (num);
								return;
						}
				}
				GameObject tempObj = NGUITools.AddChild (AttackTipsContainer, BeastCoinPrefab);
				BeastCoinTips tempScript = tempObj.GetComponent<BeastCoinTips> ();
				tempScript.FromPos = fromPos;

				tempScript.Show (num);
				coinTipsLit.Add (tempScript);
		}

		/// <summary>
		/// Called both by the Update timer and on every hit, so a hit also pushes the next
		/// automatic change a full TextChangeTime away.
		/// </summary>
		private void showBeastText ()
		{
				tempTextTime = TextChangeTime;
				TsCurveTextBox.ResetToBeginning ();
				TsCurveTextBox.PlayForward ();
				StartCoroutine ("changeBeastText");
		}

		/// <summary>
		/// Random.Range with int bounds excludes the maximum, so any index of BeastText can be
		/// picked; the array must not be empty.
		/// </summary>
		private IEnumerator changeBeastText ()
		{
				yield return new WaitForSeconds (WordChangeTime);

				int index = UnityEngine.Random.Range (0, BeastText.Length);
				BeastTextLbl.text = BeastText [index];
				Debug.Log ("当前台词:" + BeastTextLbl.text);
		}

		/// <summary>
		/// Maps the quality letters B, A and S to sprite names; any other value yields an empty
		/// sprite name.
		/// </summary>
		private string getSpriteName (string quality)
		{
				string name = "";
				switch (quality) {
				case "B":
						name = "pt_bji";
						break;
				case "A":
						name = "pt_aji";
						break;
				case "S":
						name = "pt_sji";
						break;
				}
				return name;
		}

		/// <summary>
    /// 击杀怪兽界面开出宝箱（播放动画的回调）
    /// </summary>
		public void OnChestOpen ()
		{
				TopText.gameObject.SetActive (false);

				UIBeastRewardPanel.Show (beastCfg.GetBeastRewards (), true, "击杀奖励", "领取", BeastRewardItemBg.预设, OpenChestRewardFrom.KillBeastPanel, ChestOpenCallback);
		}

		/// <summary>
		/// Shows the next beast as a black silhouette, wrapping to index 0 of ScaleBlacks at the
		/// end of the array. CycleTimeIndex advances before CYCLE_TIME is re-read, so each cooldown
		/// can differ from the last. It then starts the countdown from now and releases OnClose.
		/// </summary>
		private void ChestOpenCallback (bool result)
		{
				AldeniaManager.instance.logSender.SendPageLog (false, "打怪兽界面", "领取怪兽宝箱奖励", "被击杀怪兽ID_" + beastCfg.BeastId);
				BIcon.spriteName = beastMgr.GetNextBeastConfig ().BeastIcon;
				int tempScale;
				if (beastMgr.CurBeastIndex + 1 >= ScaleBlacks.Length) {
						tempScale = ScaleBlacks [0];
				} else {
						tempScale = ScaleBlacks [beastMgr.CurBeastIndex + 1];
				}
				BIcon.SetMaxScale (tempScale);
				BIcon.color = Color.black;
				QuestionLab.SetActive (true);
				MidText.gameObject.SetActive (true);

				TpCurveChest.ResetToBeginning ();
				TpCurveChest.enabled = false;
				TsCurveChest.ResetToBeginning ();
				TsCurveChest.enabled = false;
				ChestEffect.SetActive (false);


				int tempCoin = ItemManager.instance.GetItem (ItemID.Empyrean_Coin).Count;
				InitCoinsNum (tempCoin);

				beastMgr.LastRecoverTime = System.DateTime.Now;
				beastMgr.CycleTimeIndex += 1;
				CYCLE_TIME = beastMgr.GetRefreshCycleTime ();

				beginTime = System.DateTime.Now;
				beastMgr.StartRefreshTimeCount = true;
				timeFlag = true;

				chestIsOpening = false;
        SetVideoBtn(true);
    }

		/// <summary>
		///  点击红击杀怪兽界面/警灯动画播放完毕时调用
		/// </summary>
		public void OnTipsAniEnd ()
		{
				// Shows the burst, shakes the whole panel and schedules stayGreatTips to hide the
				// tips after GreatTipsShowTime.
				Star_Bomb.SetActive (true);
				iTween.ShakePosition (this.gameObject, PanelShakePos, PanelShakeTime);
				StartCoroutine ("stayGreatTips");
		}

		private IEnumerator stayGreatTips ()
		{
				yield return new WaitForSeconds (GreatTipsShowTime);
				GreatTips.SetActive (false);
				PerfectTips.SetActive (false);
				Star_Bomb.SetActive (false);
		}

		/// <summary>
		/// Splits the value into decimal digits with RotateAnis[i] holding digit i from the right;
		/// 4,027 sets 7, 2, 0 and 4 on rollers 0 to 3. Values are capped at 999,999.
		/// </summary>
		private void InitCoinsNum (int nums)
		{
				if (nums > 999999) {
						nums = 999999;
				}
				int j = RotateAnis.Length;
				int tempNum = 0;
				for (int i = 0; i < j; i++) {
						tempNum = nums / (int)Mathf.Pow (10, i) % 10;
						RotateAnis [i].MoveToNum (tempNum);

				}
		}

		/// <summary>
		/// 滚动数字
		/// </summary>
		private void ShowCoinNums (int nums)
		{

				if (nums > 999999) {
						nums = 999999;
				}
				int j = RotateAnis.Length;
				int tempNum = 0;
				for (int i = 0; i < j; i++) {
						tempNum = nums / (int)Mathf.Pow (10, i) % 10;
						RotateAnis [i].targetNum = tempNum;
				}
		}

		/// <summary>
		/// Updates the coin target only while the current reward is unclaimed; after the reward,
		/// ChestOpenCallback refreshes the rollers itself.
		/// </summary>
		private void onItemCountChange (object sender, GameEvent evt)
		{
				ItemCountChangeEvent data = (ItemCountChangeEvent)evt;
				if (data.itemId == ItemID.Empyrean_Coin) {
						if (!beastMgr.HasGotCurReward) {
								int tempCoin = ItemManager.instance.GetItem (ItemID.Empyrean_Coin).Count;
								curCoinNum = tempCoin;
						}
				}
		}

		/// <summary>
		/// Turning the effect off and on restarts it, and the swing replays 0.2 s later.
		/// </summary>
		public void onHammerRotateEnd ()
		{
				HammerEffectObj.SetActive (false);
				HammerEffectObj.SetActive (true);
				Invoke ("resetHammerAni", 0.2f);
		}

		void resetHammerAni ()
		{
				HammerAttack.GetComponent<TweenRotation> ().ResetToBeginning ();
				HammerAttack.GetComponent<TweenRotation> ().PlayForward ();
		}

		/// <summary>
		/// After the chest reaches the centre, the next click on it opens it instead of showing the
		/// preview.
		/// </summary>
		public void chestMoveToCenter ()
		{
				if (tempChestModel) {
						tempChestModel.GetComponent<Animator> ().SetTrigger ("ChestMoveEnd");
						clickFlag = clickType.Open;
				}
		}

		/// <summary>
		/// Shows the finger first; ShowContent reveals the text box after GuidShowTime.
		/// </summary>
		private void showGuidTip ()
		{
				guidEnd = false;
				Finger.SetActive (true);
				GuidUI.SetActive (true);
				GuidContent.SetActive (false);
				GuidBg.alpha = 0.01f;
				isBreak = false;
				StartCoroutine ("ShowContent");
		}

		/// <summary>
		/// Types the guide text one character every 0.1 s. The full text is kept in talkContent so
		/// that a red-button click, or OnClose, can restore it at once.
		/// </summary>
		private IEnumerator ShowContent ()
		{
				yield return new WaitForSeconds (GuidShowTime);
				GuidContent.SetActive (true);
				GuidBg.alpha = 0.7f;

				talkContent = GuidTips.text;
				GuidTips.text = "";
				GuidIconTpCurve.ResetToBeginning ();
				GuidIconTpCurve.PlayForward ();
				guidEnd = true;

				char[] zhongwen = talkContent.ToCharArray ();
				for (int i = 0; i < zhongwen.Length; i++) {
						if (isBreak) {
								isBreak = false;
								GuidTips.text = talkContent;
								break;
						}
						GuidTips.text = GuidTips.text + zhongwen [i];
						yield return new WaitForSeconds (0.1f);
				}
				if (!isBreak) {
						isBreak = true;
				}
		}

		private string talkContent;

		/// <summary>
		/// Opening sets HasGotCurReward and chestIsOpening immediately, before the reward panel
		/// appears; chestIsOpening stays set until ChestOpenCallback clears it.
		/// </summary>
		public void OnClickChest ()
		{
				switch (clickFlag) {
				case clickType.None:
						break;
				case clickType.Open:
						tempChestModel.GetComponent<Animator> ().SetBool ("IsOpen", true);
						clickFlag = clickType.None;
						beastMgr.HasGotCurReward = true;
						chestIsOpening = true;
						break;
				case clickType.Preview:
						UIBeastRewardPanel.Show (beastCfg.GetBeastRewards (), false, "奖励预览", "确定", BeastRewardItemBg.预设, OpenChestRewardFrom.KillBeastPanel, null);
						break;
				}
		}

		/// <summary>
		/// During the tutorial, a click before the guide text appears is ignored and a click while
		/// it is typing only finishes the text. The next click ends the tutorial and lands a hit on
		/// a random side with 50/50 odds.
		/// </summary>
		public void OnRedBtnClick ()
		{
				if (!beastMgr.BeastTutorialEnd) {
						if (!guidEnd) {
								return;
						} else {
								if (!isBreak) {
										isBreak = true;
										return;
								}
						}
				}
				if (!clickDisable) {
						if (!beastMgr.BeastTutorialEnd) {
								GuidUI.SetActive (false);
								Finger.SetActive (false);
								beastMgr.BeastTutorialEnd = true;
						}
						int rfloat = UnityEngine.Random.Range (0, 100);
						appearKniefLight (rfloat < 50);
						clickDisable = true;
				}
				
		}

		/// <summary>
		/// Refused while the chest is opening, so the panel cannot close between the open click and
		/// the reward callback.
		/// </summary>
		public void OnClose ()
		{
				if (chestIsOpening)
						return;
				StopAllCoroutines ();
				GuidTips.text = talkContent;
				Hide ();
				if (tempChestModel) {
						UnityEngine.Object.Destroy (tempChestModel);
				}

				RolesUI.instance.initBeastTime ();
		}

		public GameObject objAndroidVideoBtn;
		/// <summary>
		/// After a completed video, a CycleTimeIndex of 0 sets the cycle to zero, so the next
		/// timeCount advances the beast; otherwise the cycle is halved. Because remaining time is
		/// measured from beginTime, halving a 3,600,000 ms cycle with 1,000,000 ms elapsed cuts the
		/// remaining 2,600,000 ms to 800,000.
		/// </summary>
		public void OnClickAndroidVideoBtn()
		{
            GMGSDKAssist.AndroidPlayVideo(-11, 0, 0, (bool _result) =>
            {
                if (_result)
                {
                    if (KillBeastManager.instance.CycleTimeIndex == 0)
                    {
                        CYCLE_TIME = 0;
                    }
                    else
                    {
                        CYCLE_TIME /= 2;
                    }
                }
            });             
		}

		public GameObject objIosVideoBtn;
		public GameObject objAttackBtn;
		/// <summary>
		/// On iOS, it swaps the attack button for the iOS video button. On Android or in the
		/// editor, it does the same swap with the Android button only when video ads are open;
		/// otherwise it hides both video buttons and leaves the attack button alone. On other
		/// platforms nothing changes.
		/// </summary>
		void SetVideoBtn(bool _isShow)
		{
			if (DataController.IsIos)
			{
				objIosVideoBtn.SetActive(_isShow);
				objAndroidVideoBtn.SetActive(false);
				objAttackBtn.SetActive(!_isShow);
			}
			else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
			{
            if (GMGSDKAssist.isAds_VideoOpen())
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(_isShow);
                objAttackBtn.SetActive(!_isShow);
            }
            else
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(false);
            }
        }
		}

		/// <summary>
		/// Same cycle shortening as the Android button, applied when the iOS video callback runs.
		/// </summary>
		public void OnClickVideoBtn()
		{
				IosFreeVideoManager.PlayVideo(IosVideoType.打怪兽界面, 0, 0, ()=> {
						if (KillBeastManager.instance.CycleTimeIndex == 0)
						{
								CYCLE_TIME = 0;
						}
						else
						{
								CYCLE_TIME /= 2;
						}
				});
		}

}
