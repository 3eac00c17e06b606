/*
 * Runs a scripted shot on goal at the end of a run, then reports whether it scored. Each frame,
 * LateUpdate runs a short list of position checks as the player approaches. These lock the
 * player's lane and steering, start the goalkeeper's side-step, cut to a dedicated animated
 * camera, and finally start the shoot animation. StartShootBall, called by subclasses, rolls
 * whether the shot scores, picks the goalkeeper's catch data and builds the ball's curved path.
 * UpdateShootLogic then moves the ball through the states Shoot, SavedOut or ShootIn, and Wait,
 * syncing the keeper's clip and slow motion, and reports through the abstract OnResult and
 * OnFinish hooks. PauseGame and ResumeGame freeze and restore the three Animation components and
 * Time.timeScale together.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ShootBallBase : MonoBehaviour
{
	/// <summary>
	/// Values for curState; State_None means no shot is running, both before StartShootBall and
	/// after GameOver.
	/// </summary>
	protected const int State_None = 0;
	protected const int State_Shoot = 1;
	protected const int State_SavedOut = 2;
	protected const int State_ShootIn = 3;
	protected const int State_Wait = 4;

	protected const string CameraAnim_Ready = "WorldCup_Shoot";
	/// <summary>
	/// Gets the catch entry index plus one appended, so entry 0 needs a camera clip named
	/// "WorldCup_Shoot_1".
	/// </summary>
	protected const string CameraAnim_Shoot = "WorldCup_Shoot_";
	protected const string CameraAnim_Player = "WorldCup_Player";
	protected const string CameraAnim_GoalKeeper = "WorldCup_Goalkeeper";
	private const string GoalKeeperShiftMoveName = "左右移动";

	public Transform lockJumpPoint;
	public Transform lockShiftPoint;
	public Transform teammatePoint;
	public Transform goalKeeperPoint;
	public Transform ballPoint;
	public Transform goalKeeperMovePoint;

	public Camera m_camera;
	public GameObject shootStartEffect;
	public GameObject shootBallEffect;
	public GameObject fallGroundEffect;
	public GameObject catchBallEffect;

	public GameObject tutorialBear;
	public GameObject tutorialQiang;
	public Animation ballNetAnim;

	public float catchBallEffectAheadTime;		// 对打开抓球特效的时间的提前量

	/** 核心数据项 **/
	public float ballFlyTime;
	/// <summary>
	/// Range for the ball's random sideways bulge; the path leaves and rejoins the straight line,
	/// peaking at a value drawn from this range.
	/// </summary>
	public float minBallShift;
	public float maxBallShift;
	/// <summary>
	/// Range for the random extra height above the catch point that the ball's arc peaks at.
	/// </summary>
	public float minBallHeight;
	public float maxBallHeight;
	/// <summary>
	/// Initial forward speed; the forward acceleration is derived from it so the ball reaches the
	/// catch point exactly at ballFlyTime.
	/// </summary>
	public float startSpeedForward;
	public float shootStartDelay;				// 起始载歌动作延时播放
	public float goalKeeperMoveTime;			// 左右移动动作的播放时长
	/// <summary>
	/// Total forward offset from the ball's start at which a scored ball stops moving forward,
	/// lengthened by the player's angle to the shot.
	/// </summary>
	public float shootInDistance;
	public float ballFallGroundDelay;			// 进球球落地时与动画中的延时
	public float shootInPlayerDistance;			// 替身位移距离(人球一起进网时）
	public float catchErrorSlowAnimSpeed;		// 守门员拍错方向时，慢动作播放的slowAnimSpeed

	/// <summary>
	/// Weights walked cumulatively by CheckShootInType; when the roll exceeds their sum,
	/// curShootInType keeps its previous value.
	/// </summary>
	public ShootInRate[] shootInRates;
	/// <summary>
	/// Indexed in step with the camera shoot clips; the bear or qiang set is chosen by the
	/// goalkeeper model, not by the player.
	/// </summary>
	public CatchBallData[] bearCatchBallData;
	public CatchBallData[] qiangCatchBallData;
	public ShootAnimData bearShootAnimData;
	public ShootAnimData qiangShootAnimData;
	public BallBounceData ballBounceData;
	public bool isShootKeyframePause;			// 射门关键帧时暂停游戏

	/// <summary>
	/// Checked before isSavedOut in StartShootBall, so it wins when both are set.
	/// </summary>
	public bool isShootIn;						// 导表表强制设置为球能进
	public bool isSavedOut;						// 导表表强制设置为球进不去
	protected int curState;
	protected bool isGoalKeeperMove;
	protected bool isShootGoal;
	protected GameObject goalKeeper;
	protected Animation goalKeeperAnim;
	protected Animation cameraAnim;
	protected ShootAnimData curShootAnimData;

	public bool showBearGizmos = true;
	public bool showQiangGizmos = true;

	/** 数据缓存项 **/
	private float startSpeedShift;
	private float accerateShift;
	private float startSpeedHeight;
	private float gravity;
	private float accerateForward;

	private Vector3 forward;
	private Vector3 right;
	private float curTime;
	/// <summary>
	/// Goal probability from 0 to 1, captured by the restore callback from the energy bar, or set
	/// to 1 in the shooting tutorial.
	/// </summary>
	protected float shootGoalRatio;

	private GameObject teammate;
	private bool isGoalKeeperBear;
	private CatchBallData catchBallData;
	private CatchBallData playerCatchBallData;
	private bool isCatchBallAnimPlayed;
	private ShootBallType curShootInType;
	private float delay;
	private Vector3 ballStartPos;
	/// <summary>
	/// Per-frame checks run in order by LateUpdate; each returns true once it has fired and is then
	/// removed.
	/// </summary>
	private List<System.Func<bool>> actionList = new List<System.Func<bool>>();

	private float cameraReadyAnimTime;
	private bool isStartShootDelay;
	/// <summary>
	/// Also selects the camera shoot clip, so it must stay a valid index into the chosen catch data
	/// array.
	/// </summary>
	private int catchBallDataId;
	/// <summary>
	/// 0 waits for the slow-down keyframe, 1 is in slow motion, 2 has restored normal time.
	/// </summary>
	private int catchBallAnimSlowlyStep;
	private string curCameraShootAnim;
	private string curCatchBallAnimName;
	private bool isGamePause;

	private bool isShootInWait;

	private GameObject ballTrailEffect;
	private bool isCatchBallEffectPlayed;
	private float shootInTime;

	private bool isBallBounce;
	private bool isBallFallGroundDelay;
	private bool isTouchStop;
	private bool isWaitShootTutorial;

	private string curPlayerAnimName;
	private float curPlayerAnimSpeed;
	private string curCameraAnimName;
	private float curCameraAnimSpeed;
	private string curGoalKeeperAnimName;
	private float curGoalKeeperAnimSpeed;
	private float curTimeScale;

	protected abstract void OnEnter();
	protected abstract void OnStart();
	protected abstract void OnResult(bool isSuccess);
	protected abstract void OnFinish();
	protected abstract void OnExit();

	/// <summary>
	/// Draws the catch data gizmos of both goalkeeper sets relative to goalKeeperPoint, each behind
	/// its own toggle.
	/// </summary>
	private void OnDrawGizmos()
	{
		if(showBearGizmos && bearCatchBallData != null)
		{
			for(int i=0; i<bearCatchBallData.Length; i++)
			{
				bearCatchBallData[i].OnDrawGizmos(goalKeeperPoint);
			}
		}
		
		if(showQiangGizmos && qiangCatchBallData != null)
		{
			for(int i=0; i<qiangCatchBallData.Length; i++)
			{
				qiangCatchBallData[i].OnDrawGizmos(goalKeeperPoint);
			}
		}
	}

	/// <summary>
	/// Does nothing until assets have loaded. Otherwise it resets the per-run flags, rebuilds the
	/// action list and hooks this object into the current shoot animation data before OnEnter.
	/// </summary>
	void OnEnable ()
	{
		if(AssetManager.self.IsLoadingComplete())
		{
			ShowTutorial();
			AddActions();
			if(GameHelper.isGame)
			{
				CreateGoalKeeper();
			}

			// The camera Animation and the length of the ready clip are cached once;
			// UpdatePlayCameraShoot uses the length to time the camera cut.
			if(!cameraAnim)
			{
				cameraAnim = m_camera.GetComponent<Animation>();
				cameraReadyAnimTime = cameraAnim[CameraAnim_Ready].length;
			}
			m_camera.gameObject.SetActive(false);
			if(ballNetAnim) ballNetAnim.Play("stand");

			curShootAnimData = PlayerControl.self.IsRoleQiang() ? qiangShootAnimData : bearShootAnimData;
			curShootAnimData.Init();
			curState = State_None;
			isGoalKeeperMove = false;
			isWaitShootTutorial = false;
			// In the shooting tutorial, input stays ignored until StartTutorial clears this flag.
			isTouchStop = MapManager.Instance.isShootGoalTutorial;
			OnEnter();

			curShootAnimData.RegisterShootBallCallBack(OnStart);
			curShootAnimData.RegisterCameraAnimCallBack(SetCameraAnimSpeed);
			// At the slow-down point the energy bar appears; in the tutorial a guide version is
			// shown instead, and it calls StartTutorial.
			curShootAnimData.RegisterSlowDownCallBack(()=>{
				if(MapManager.Instance.isShootGoalTutorial)
				{
					GameUI.instnce.ShowGuideEnergyProgress(StartTutorial);
				}
				else
				{
					GameUI.instnce.ShowEnergyProgress(true);
				}
			});
			// When the shoot animation resumes, the goal chance is fixed here, before the
			// shoot-ball callback can run StartShootBall.
			curShootAnimData.RegisterRestoreAnimCallBack(()=>{
				if(MapManager.Instance.isShootGoalTutorial)
				{
					shootGoalRatio = 1;
					ResumeGame();
					isWaitShootTutorial = false;
					MapManager.Instance.ShootGoalTutorialEnd();
				}
				else
				{
					shootGoalRatio = GameUI.instnce.GetEnergyRatio();
				}
				GameUI.instnce.ShowEnergyProgress(false);
			});
		}
	}

	protected void ShowTutorial()
	{
		// Shows only the tutorial object that matches the player's role, and only in the world cup
		// tutorial.
		if(MapManager.Instance.isWorldCupTutorial)
		{
			if(tutorialBear) tutorialBear.SetActive(!PlayerControl.self.IsRoleQiang());
			if(tutorialQiang) tutorialQiang.SetActive(PlayerControl.self.IsRoleQiang());
		}
		else
		{
			if(tutorialBear) tutorialBear.SetActive(false);
			if(tutorialQiang) tutorialQiang.SetActive(false);
		}
	}

	/// <summary>
	/// The order is the order the trigger points are met along the run; the ball point comes last
	/// because it starts the shoot.
	/// </summary>
	protected void AddActions()
	{
		actionList.Clear();
		// 锁角度
		actionList.Add(UpdateLockJumpPoint);
		// 锁位移
		actionList.Add(UpdateLockShiftPoint);
		// 守门员移动
		actionList.Add(UpdateGoalKeeperMove);
		// 切换摄像机动画
		actionList.Add(UpdatePlayCameraShoot);
		// 开始表现射门
		actionList.Add(UpdateBallPoint);
	}

	/// <summary>
	/// Destroys the spawned models and resets Time.timeScale, which slow motion or pause may have
	/// left changed.
	/// </summary>
	void OnDisable ()
	{
		if(AssetManager.self.IsLoadingComplete())
		{
			if(teammate)
			{
				Destroy(teammate);
				teammate = null;
			}
			if(goalKeeper)
			{
				Destroy(goalKeeper);
				goalKeeper = null;
			}
			OnExit();
			Time.timeScale = 1;
		}
	}

	private void CreateTeammate()
	{
		if(teammate)
		{
			Destroy(teammate);
		}

		int itemid = RoleManager.instance.GetProfession(SPORT_PROFESSION.PROFESSION_FULL_BACK);
		teammate = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.SPORT).loadModle(itemid,false,0,true).modelObj;
		teammate.transform.parent = teammatePoint;
		teammate.transform.localPosition = Vector3.zero;
		teammate.transform.localRotation = Quaternion.identity;
		teammate.SetActive(true);
		GameHelper.SetLayer(teammate, LayerMask.NameToLayer("Default"));
	}

	/// <summary>
	/// Replaces any previous keeper with a fresh model under goalKeeperPoint. It records whether
	/// the model is a bear, which later picks the catch data set, and starts its idle clip.
	/// </summary>
	private void CreateGoalKeeper()
	{
		if(goalKeeper)
		{
			Destroy(goalKeeper);
		}

		int itemid = RoleManager.instance.GetProfession(SPORT_PROFESSION.PROFESSION_GOAL_KEEPER);
		goalKeeper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.SPORT).loadModle(itemid,false,0,true).modelObj;
		goalKeeper.transform.parent = goalKeeperPoint;
		goalKeeper.transform.localPosition = Vector3.zero;
		goalKeeper.transform.localRotation = Quaternion.identity;
		goalKeeper.SetActive(true);
		GameHelper.SetLayer(goalKeeper, LayerMask.NameToLayer("Default"));
		isGoalKeeperBear = RoleManager.instance.isBear(itemid);
		goalKeeperAnim = goalKeeper.GetComponentInChildren<Animation>();
		goalKeeperAnim.Play("守门待机");
	}

	/// <summary>
	/// Re-enables touch, stops LateUpdate from running the action list and shot logic, and freezes
	/// the scene until a touch restores the shoot animation.
	/// </summary>
	private void StartTutorial()
	{
		isTouchStop = false;
		isWaitShootTutorial = true;
		PauseGame();
	}

	/// <summary>
	/// Touch, the action list, the keeper side-step, shot logic and the shoot animation data all
	/// update only while gameState is eSuccess. The pause check runs every frame in world cup mode.
	/// </summary>
	void LateUpdate ()
	{
		if(Master.gameState == GameState.eSuccess)
		{
			if(!isTouchStop)
			{
				UpdateTouch();
			}
			if(isWaitShootTutorial) return;
			for(int i = 0; i < actionList.Count; i ++)
			{
				if(actionList[i]())
				{
					// Decrementing i after RemoveAt makes the shifted next entry run this frame,
					// so several points passed in one frame all fire.
					actionList.RemoveAt(i --);
				}
			}
			// The side-step ends when its clip stops, or returns to idle early once normalizedTime
			// reaches goalKeeperMoveTime, e.g. 0.5 cuts it at half length.
			if(isGoalKeeperMove)
			{
				if(!goalKeeperAnim.IsPlaying(GoalKeeperShiftMoveName))
				{
					isGoalKeeperMove = false;
				}
				else if(goalKeeperAnim[GoalKeeperShiftMoveName].normalizedTime >= goalKeeperMoveTime)
				{
					isGoalKeeperMove = false;
					goalKeeperAnim.Play("守门待机");
				}
			}
			if (Master.gameMode == GameMode.eWorldCup)
			{
				UpdateShootLogic(PlayerControl.self.football);
			}

			curShootAnimData.OnUpdate();
		}
		if(Master.gameMode == GameMode.eWorldCup)
		{
			// Calling these every frame is harmless because both are guarded by isGamePause.
			if(Master.gameState == GameState.ePause)
			{
				PauseGame();
			}
			else
			{
				ResumeGame();
			}
		}
	}

	private void UpdateShootLogic(GameObject ball)
	{
		if(curState == State_Shoot)
		{
			// The shoot animation and camera clip were frozen at speed 0 in StartShootBall; they
			// restart once the scaled delay has elapsed.
			if(isStartShootDelay)
			{
				if(curTime < shootStartDelay)
				{
					curTime += Time.deltaTime;
					if(curTime >= shootStartDelay)
					{
						curTime = 0;
						isStartShootDelay = false;
						curShootAnimData.SetShootAnimSpeed(1);
						cameraAnim[curCameraShootAnim].speed = 1;
					}
				}
			}
			else if(curTime < ballFlyTime)
			{
				curTime += Time.deltaTime;
				// Clamping makes the last flight frame land exactly on ballFlyTime, which the
				// equality test below relies on.
				if(curTime > ballFlyTime)
				{
					curTime = ballFlyTime;
					// If the catch clip is already playing, it is snapped to the catch keyframe
					// minus delay at arrival; if not, PlayCatchBallAnim starts it from 0.
					goalKeeperAnim[curCatchBallAnimName].time = Mathf.Max(0, playerCatchBallData.catchKeyframeTime - delay);
					PlayCatchBallAnim(0);
					if(isShootKeyframePause)
					{
						Debug.Break();
					}
				}

				// Each axis uses offset = v*t + 0.5*a*t*t. At ballFlyTime the shift is back to 0,
				// the height equals the catch point's height and the forward offset equals the
				// distance.
				float shiftOffset = startSpeedShift * curTime + 0.5f * accerateShift * curTime * curTime;
				float heightOffset = startSpeedHeight * curTime + 0.5f * gravity * curTime * curTime;
				float forwardOffset = startSpeedForward * curTime + 0.5f * accerateForward * curTime * curTime;

				ball.transform.position = ballStartPos + right * shiftOffset + Vector3.up * heightOffset + forward * forwardOffset;
				
				// Starts the catch clip so its catch keyframe lands at arrival plus delay. With
				// ballFlyTime 1.0, keyframe 0.4 and delay 0.1 it starts at 0.7s, and a frame at
				// 0.73s starts the clip 0.03s in.
				if(!isCatchBallAnimPlayed && curTime >= ballFlyTime - playerCatchBallData.catchKeyframeTime + delay)
				{
					PlayCatchBallAnim(curTime - (ballFlyTime - playerCatchBallData.catchKeyframeTime + delay));
				}

				if(!isCatchBallEffectPlayed && curTime >= ballFlyTime - catchBallEffectAheadTime)
				{
					isCatchBallEffectPlayed = true;
					// The catch effect is shown for saves and for goals where player and ball go
					// into the net together.
					if(!isShootGoal || curShootInType == ShootBallType.人球一起进网)
					{
						CreateCatchBallEffect();
					}
				}

				if(curTime == ballFlyTime)
				{
					if(!isShootGoal)
					{
						curTime = 0;
						curState = State_SavedOut;
						// The saved ball is deflected along the keeper's forward direction,
						// rotated about the up axis by savedOutBallAngle, starting from its
						// current height.
						catchBallData.Init(ball.transform.position, Quaternion.AngleAxis(catchBallData.savedOutBallAngle, Vector3.up) * goalKeeperPoint.forward, heightOffset);
					}
					else
					{
						curState = State_ShootIn;
						isShootInWait = false;
						isBallFallGroundDelay = false;
						// The forward target is stretched by 1/cos of the angle between player and
						// shot, e.g. 30 degrees gives about 1.155 times shootInDistance.
						// shootInTime is the time from kickoff to cover it on the same forward
						// curve.
						float angle = Vector3.Angle(PlayerControl.self.tr.forward,forward) * Mathf.Deg2Rad;
						float adjustDistance = shootInDistance / Mathf.Cos(angle);
						shootInTime = GetTotalTime(adjustDistance, startSpeedForward, accerateForward);
					}
				}
			}
		}
		else if(curState == State_SavedOut)
		{
			// The deflection is driven by curTime on catchBallData's own curve until savedOutTime;
			// the trail is then hidden and the ground effect spawned.
			if(curTime < catchBallData.savedOutTime)
			{
				curTime += Time.deltaTime;
				if(curTime > catchBallData.savedOutTime)
				{
					curTime = catchBallData.savedOutTime;
					ballTrailEffect.SetActive(false);
					CreateFallGroundEffect();
				}
				ball.transform.position = catchBallData.GetSavedOutBallPosition(curTime);
			}
			// The result waits until the ball has settled and the keeper's catch clip has
			// finished.
			if(curTime == catchBallData.savedOutTime && !goalKeeperAnim.IsPlaying(curCatchBallAnimName))
			{
				curState = State_Wait;
				cameraAnim.Play(CameraAnim_GoalKeeper);
				goalKeeperAnim.Play("欢呼");
				PlayerControl.self.modeCtrl.ani.Play("失败");
				OnResult(false);
				if(MusicManager.self) MusicManager.self.PlayLoseTheBall();
			}
		}
		else if(curState == State_ShootIn)
		{
			if(!isShootInWait)
			{
				curTime += Time.deltaTime;
				// Forward and side motion stop at shootInTime while height keeps using curTime, so
				// the ball keeps falling until it reaches the ground.
				float time = Mathf.Min(curTime, shootInTime);
				// When forward motion ends and a delay is set, the ball is held still for
				// ballFallGroundDelay. curTime is then wound back by the delay so the fall resumes
				// where it stopped, and the net clip plays.
				if(!isBallFallGroundDelay && time == shootInTime && ballFallGroundDelay > 0)
				{
					// 进球球落地时与动画中的延时
					if(curTime >= shootInTime + ballFallGroundDelay)
					{
						isBallFallGroundDelay = true;
						curTime -= ballFallGroundDelay;
						if(ballNetAnim)
						{
							ballNetAnim.Play("shoot");
							ballNetAnim.PlayQueued("stand");
						}
					}
				}
				else
				{
					float shiftOffset = startSpeedShift * time + 0.5f * accerateShift * time * time;
					// Height is clamped at 0, and reaching 0 counts as landing.
					float heightOffset = Mathf.Max(0, startSpeedHeight * curTime + 0.5f * gravity * curTime * curTime);
					float forwardOffset = startSpeedForward * time + 0.5f * accerateForward * time * time;

					ball.transform.position = ballStartPos + right * shiftOffset + Vector3.up * heightOffset + forward * forwardOffset;
					if(heightOffset == 0)
					{
						ballTrailEffect.SetActive(false);
						isShootInWait = true;
						CreateFallGroundEffect();

						isBallBounce = true;
						// The bounce is handed the clamped-time height and takes over the ball
						// transform from here.
						ballBounceData.Init(ball.transform, Mathf.Max(0, startSpeedHeight * time + 0.5f * gravity * time * time));
					}
				}
			}
			// Success is reported only after landing and after the keeper's catch clip has ended.
			if(isShootInWait && !goalKeeperAnim.IsPlaying(curCatchBallAnimName))
			{
				curState = State_Wait;
				cameraAnim.Play(CameraAnim_Player);
				goalKeeperAnim.Play("失败");
				PlayerControl.self.modeCtrl.ani.Play("欢呼");
				OnResult(true);
				if(MusicManager.self) MusicManager.self.PlayShootInDoor();
			}
		}
		else if(curState == State_Wait)
		{
			// Finishes only once both the result camera clip and the player's clip have stopped.
			if(!cameraAnim.isPlaying && !PlayerControl.self.modeCtrl.ani.isPlaying)
			{
				GameOver();
			}
		}

		// The bounce runs independently of curState until its OnUpdate reports completion.
		if(isBallBounce)
		{
			if(ballBounceData.OnUpdate())
			{
				isBallBounce = false;
			}
		}

		if(curState != State_None && curState != State_Wait)
		{
			// While the catch clip plays, the keeper's world position is driven by
			// playerCatchBallData from the clip's progress.
			if(isCatchBallAnimPlayed && goalKeeperAnim.IsPlaying(curCatchBallAnimName))
			{
				float animNormalizedTime = goalKeeperAnim[curCatchBallAnimName].normalizedTime;
				float playerAnimNormalizedTime = goalKeeperAnim[curCatchBallAnimName].normalizedTime;
				float addOffset = 0;
				// When player and ball go in together, positional progress is capped at the catch
				// keyframe and an extra push grows past it. With clip length 2, keyframe 0.8 and
				// clip time 1.3, the offset is shootInPlayerDistance*0.25.
				if(shootInDistance > 0 && (isShootGoal && curShootInType == ShootBallType.人球一起进网))
				{
					animNormalizedTime = Mathf.Min(animNormalizedTime, playerCatchBallData.catchKeyframeTime / goalKeeperAnim[curCatchBallAnimName].length);
					float addTime = goalKeeperAnim[curCatchBallAnimName].time - playerCatchBallData.catchKeyframeTime;
					addOffset = shootInPlayerDistance * Mathf.Max(0, addTime) / goalKeeperAnim[curCatchBallAnimName].length;
				}
				goalKeeper.transform.position = playerCatchBallData.GetGoalKeeperCatchPosition(goalKeeperPoint, animNormalizedTime, playerAnimNormalizedTime, addOffset);
			}
			
			if(cameraAnim.IsPlaying(curCameraShootAnim))
			{
				// Slow motion starts and ends at keyframes of catchBallData on the camera clip's
				// normalized time. A wrong-direction goal uses its own slow speed.
				if(catchBallAnimSlowlyStep == 0)
				{
					if(cameraAnim[curCameraShootAnim].normalizedTime >= catchBallData.slowDownKeyframe)
					{
						catchBallAnimSlowlyStep = 1;
						if(isShootGoal && curShootInType == ShootBallType.扑错方向)
						{
							Time.timeScale = catchErrorSlowAnimSpeed;
						}
						else {
							Time.timeScale = catchBallData.slowAnimSpeed;
						}
						
					}
				}
				else if(catchBallAnimSlowlyStep == 1)
				{
					if(cameraAnim[curCameraShootAnim].normalizedTime >= catchBallData.restoreKeyframe)
					{
						catchBallAnimSlowlyStep = 2;
						Time.timeScale = 1;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the shot state and hands over to the subclass through OnFinish.
	/// </summary>
	public void GameOver()
	{
		curState = State_None;
		OnFinish();
	}

	private void PlayCatchBallAnim(float time)
	{
		// Plays the catch clip at most once per shot; the flag is reset in StartShootBall.
		if(!isCatchBallAnimPlayed)
		{
			isCatchBallAnimPlayed = true;
			goalKeeperAnim[curCatchBallAnimName].time = time;
			goalKeeperAnim.Play(curCatchBallAnimName);
		}
	}

	/// <summary>
	/// Must run after shootGoalRatio is set and after CreateGoalKeeper has chosen the bear or qiang
	/// data. It fixes the outcome and path of one shot and starts the Shoot state.
	/// </summary>
	protected void StartShootBall()
	{
		ballStartPos = PlayerControl.self.football.transform.position;
		CatchBallData[] catchBallDatas = isGoalKeeperBear ? bearCatchBallData : qiangCatchBallData;
		// The integer Random.Range excludes its upper bound, so the index is valid when the array
		// has at least one entry.
		catchBallDataId = Random.Range (0, catchBallDatas.Length);
		catchBallData = catchBallDatas[catchBallDataId];

		// The forced flags override the roll.
		isShootGoal = Random.Range(0f, 1f) < shootGoalRatio;
		if(isShootIn) isShootGoal = true;
		else if(isSavedOut) isShootGoal = false;

		if(isShootGoal)
		{
			CheckShootInType();
			// With only one catch entry there is no other entry for a wrong-direction dive, so an
			// unset or wrong-direction type falls back to one of the two types that need no second entry.
			if((curShootInType == ShootBallType.None || curShootInType == ShootBallType.扑错方向) && catchBallDatas.Length <= 1)
			{
				curShootInType = Random.Range(0, 2) == 0 ? ShootBallType.人球一起进网 : ShootBallType.人球时间差进网;
			}
		}

		// Picks any entry except the true one, so the keeper dives the wrong way. For length 4 and
		// id 1, temp is {0,2,3}.
		if(isShootGoal && curShootInType == ShootBallType.扑错方向)
		{
			// 从剩下的扑球动作播找一个
			int[] temp  = new int[catchBallDatas.Length - 1];
			for(int i=0; i<temp.Length; i++)
			{
				if(i < catchBallDataId) temp[i] = i;
				else temp[i] = i + 1;
			}
			playerCatchBallData = catchBallDatas[temp[Random.Range(0, temp.Length)]];
		}
		else
		{
			playerCatchBallData = catchBallData;
		}

		// The hit-face clip replaces the catch clip only for goals where player and ball go in
		// together, and only if one is set.
		curCatchBallAnimName = (isShootGoal && curShootInType == ShootBallType.人球一起进网 && !string.IsNullOrEmpty(playerCatchBallData.hitFaceAnimName)) ? playerCatchBallData.hitFaceAnimName : playerCatchBallData.catchBallAnimName;
		// For the 扑对方向有时间差 type, the catch clip lands 0.1s late.
		delay = (isShootGoal && curShootInType == ShootBallType.扑对方向有时间差) ? 0.1f : 0;

		// 球路径初始化
		float curBallShift = Random.Range(minBallShift, maxBallShift);
		float curBallHeight = Random.Range(minBallHeight, maxBallHeight);
		// forward is the horizontal direction from the ball to the catch point, and right is
		// perpendicular to it on the ground plane.
		Vector3 diretctForward = ballStartPos;
		diretctForward.y = catchBallData.catchBallPoint.position.y;
		forward = (catchBallData.catchBallPoint.position - diretctForward).normalized;
		right = Vector3.Cross(Vector3.up, forward);
		// Sideways the ball starts at 0, peaks at curBallShift and returns to 0. Vertically it
		// starts at 0, peaks at height + curBallHeight and ends at height.
		startSpeedShift = GetStartSpeed(0, curBallShift, ballFlyTime);
		accerateShift = GetAccelerate(startSpeedShift, 0, ballFlyTime);
		float height = catchBallData.catchBallPoint.position.y - ballStartPos.y;
		startSpeedHeight = GetStartSpeed(height, height + curBallHeight, ballFlyTime);
		gravity = GetAccelerate(startSpeedHeight, height, ballFlyTime);
		// Solves d = v*T + 0.5*a*T*T for a, e.g. d 20, v 15, T 1 gives a 10. An end speed below
		// zero is logged with the largest usable start speed, 2*d/T.
		accerateForward = (2 * (Vector3.Distance(diretctForward,catchBallData.catchBallPoint.position) - startSpeedForward * ballFlyTime)) / (ballFlyTime * ballFlyTime);
		if(startSpeedForward + accerateForward * ballFlyTime < 0)
		{
			Debug.LogError("错误：末速度="+(startSpeedForward + accerateForward * ballFlyTime)+",初速度至多为: "+(2 * Vector3.Distance(diretctForward,catchBallData.catchBallPoint.position)/ballFlyTime));
		}

		curTime = 0;
		isCatchBallAnimPlayed = false;
		curState = State_Shoot;
		curCameraShootAnim = CameraAnim_Shoot + (catchBallDataId+1);
		cameraAnim.Play(curCameraShootAnim);
		// The camera clip and shoot animation are frozen here; UpdateShootLogic releases them
		// after shootStartDelay.
		if(shootStartDelay > 0)
		{
			curShootAnimData.SetShootAnimSpeed(0);
			cameraAnim[curCameraShootAnim].speed = 0;
		}
		isStartShootDelay = shootStartDelay > 0;
		catchBallAnimSlowlyStep = 0;

		// The start effect destroys itself after the play time that CommonTools.PlayEffect
		// returns.
		GameObject shootBallEffect = Instantiate(this.shootStartEffect, ballStartPos, Quaternion.identity) as GameObject;
		shootBallEffect.SetActive(true);
		float playEffectTime = CommonTools.PlayEffect(shootBallEffect);
		Destroy(shootBallEffect, playEffectTime);

		// The trail follows the ball as a child until landing or the end of the deflection hides
		// it.
		ballTrailEffect = Instantiate(this.shootBallEffect, ballStartPos, Quaternion.identity) as GameObject;
		ballTrailEffect.transform.parent = PlayerControl.self.football.transform;
		ballTrailEffect.transform.localScale = Vector3.one;
		ballTrailEffect.SetActive(true);

		isCatchBallEffectPlayed = false;
		isBallBounce = false;

		if(MusicManager.self) MusicManager.self.PlayKickball();
	}

    private void CreateFallGroundEffect()
    {
		GameObject fallGroundEffect = Instantiate (this.fallGroundEffect) as GameObject;
		fallGroundEffect.transform.position = PlayerControl.self.football.transform.position;
		fallGroundEffect.SetActive (true);
		float playEffectTime = CommonTools.PlayEffect(fallGroundEffect);
		Destroy(fallGroundEffect, playEffectTime);
	}

    private void CreateCatchBallEffect()
    {
        GameObject catchBallEffect = Instantiate(this.catchBallEffect) as GameObject;
		catchBallEffect.transform.position = catchBallData.catchBallPoint.position;
		catchBallEffect.SetActive (true);

		float playEffectTime = CommonTools.PlayEffect(catchBallEffect);
		Destroy(catchBallEffect, playEffectTime);
	}

	private void CheckShootInType()
	{
		// Cumulative pick: with rates 0.3, 0.5, 0.2, a roll of 0.6 passes the first entry, leaves
		// 0.3 and selects the second type.
		float rate = Random.Range (0f, 1f);
		for(int i=0; i<shootInRates.Length; i++)
		{
			if(rate < shootInRates[i].rate)
			{
				curShootInType = shootInRates[i].type;
				return;
			}
			rate -= shootInRates[i].rate;
		}
	}

	/// <summary>
	/// 二次函数： a = totalTime * totalTime;
	/// 				b = -4 * maxOffset * totalTime;
	/// 				c = 4 * minOffset * maxOffset;
	/// </summary>
	/// <returns>The start speed.</returns>
	/// <param name="minOffset">Minimum offset.</param>
	/// <param name="maxOffset">Max offset.</param>
	/// <param name="totalTime">Total time.</param>
	private float GetStartSpeed(float minOffset, float maxOffset, float totalTime)
	{
		// Combines v with a from GetAccelerate so that s(T) equals minOffset and the curve's peak
		// equals maxOffset. For minOffset 0, maxOffset 1, T 1 the roots are 4 and 0; 4 is taken, a
		// is -8 and the peak at t 0.5 is 1. The larger root is used for a positive peak and the
		// smaller for a negative one.
		float a = totalTime * totalTime;
		float b = -4 * maxOffset * totalTime;
		float c = 4 * minOffset * maxOffset;
		float delta = b * b - 4 * a * c;
		// Throws when delta is negative, which happens when the peak is not beyond the end value
		// in its own direction.
		if(delta < 0) throw new System.ArgumentException("传入数据错误，无法计算出初速度");
		float initSpeed0 = (-b + Mathf.Sqrt(delta)) / (2 * a);
		float initSpeed1 = (-b - Mathf.Sqrt(delta)) / (2 * a);
		if(maxOffset >= 0) return Mathf.Max(initSpeed0, initSpeed1);
		else return Mathf.Min(initSpeed0, initSpeed1);
	}

	/// <summary>
	/// s = 0.5 * a * t * t + v * t
	/// </summary>
	/// <returns>The accelerate.</returns>
	/// <param name="minOffset">Minimum offset.</param>
	/// <param name="totalTime">Total time.</param>
	private float GetAccelerate(float startSpeed, float minOffset, float totalTime)
	{
		// Solves minOffset = v*T + 0.5*a*T*T for a, e.g. v 4, T 1, end 0 gives -8.
		return 2 * (minOffset - startSpeed *totalTime) / (totalTime * totalTime);
	}
	
	/// <summary>
	/// 获取总时间
	/// </summary>
	/// <returns>The total time.</returns>
	/// <param name="distance">Distance.</param>
	/// <param name="startSpeed">Start speed.</param>
	/// <param name="accelerate">Accelerate.</param>
	private float GetTotalTime(float distance, float startSpeed, float accelerate)
	{
		// Solves 0.5*a*t*t + v*t - d = 0 and returns the smallest non-negative root, e.g. d 20, v
		// 15, a 10 gives t*t + 3t - 4 = 0, so t is 1.
		float a = 0.5f * accelerate;
		float b = startSpeed;
		float c = -distance;
		float delta = b * b - 4 * a * c;
		if(delta < 0) throw new System.ArgumentException("传入数据错误，无法计算总时间");
		
		float time0 = (-b + Mathf.Sqrt(delta)) / (2*a);
		float time1 = (-b - Mathf.Sqrt(delta)) / (2*a);
		
		if(time0 < 0) return time1;
		else if(time1 < 0) return time0;
		return Mathf.Min(time0,time1);
	}
	
	private bool UpdateLockJumpPoint()
	{
		// A dot product at or below 0 means the point is level with or behind the player along its
		// forward direction.
		float dotProduct = Vector3.Dot(PlayerControl.self.tr.forward, lockJumpPoint.position - PlayerControl.self.tr.position);
		if(dotProduct <= 0)
		{
			PlayerControl.self.LockAction();
			// 路面不固定时，强行接入中间路线
			if(PlayerControl.self.curPath == -1)
			{
				PlayerControl.self.shiftDirect = 1;
			}
			else if(PlayerControl.self.curPath == 1)
			{
				PlayerControl.self.shiftDirect = -1;
			}
			PlayerControl.self.curPath = 0;
			return true;
		}
		return false;
	}
	
	private bool UpdateLockShiftPoint()
	{
		float dotProduct = Vector3.Dot(PlayerControl.self.tr.forward, lockShiftPoint.position - PlayerControl.self.tr.position);
		if(dotProduct <= 0)
		{
			PlayerControl.self.LockShift();
			return true;
		}
		return false;
	}
	
	private bool UpdateGoalKeeperMove()
	{
		// Without a move point this check is treated as done at once.
		if(!goalKeeperMovePoint) return true;
		float dotProduct = Vector3.Dot(PlayerControl.self.tr.forward, goalKeeperMovePoint.position - PlayerControl.self.tr.position);
		if(dotProduct <= 0)
		{
			isGoalKeeperMove = true;
			goalKeeperAnim.Play(GoalKeeperShiftMoveName);
			return true;
		}
		return false;
	}
	
	private bool UpdatePlayCameraShoot()
	{
		float dotProduct = Vector3.Dot(PlayerControl.self.tr.forward, ballPoint.position - PlayerControl.self.tr.position);

		// Fires early by the distance covered during the ready clip, e.g. speed 10 and a 1.5s clip
		// trigger 15 units before the ball point.
		if(dotProduct <= PlayerControl.self.curSpeed * cameraReadyAnimTime)
		{
			// Copies the follow camera's pose so the switch to the animated camera shows no jump.
			m_camera.transform.position = CameraFollow.self.cam.transform.position;
			m_camera.transform.rotation = CameraFollow.self.cam.transform.rotation;
			m_camera.gameObject.SetActive(true);
			CameraFollow.self.cam.gameObject.SetActive(false);
			SetCameraAnimSpeed(1);
			cameraAnim.Play(CameraAnim_Ready);
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// In the editor, a click outside UI or Space resumes the shoot animation. On device, only a
	/// single touch that begins outside UI does.
	/// </summary>
	private void UpdateTouch()
	{
		if(Application.isEditor)
		{
			if(Input.GetMouseButtonDown(0) && !Scoll.CheckUIEventSystem(Input.mousePosition, -1))
			{
				curShootAnimData.RestoreAnimSpeed();
			}
			if(Input.GetKeyDown(KeyCode.Space))
			{
				curShootAnimData.RestoreAnimSpeed();
			}
		}
		else
		{
			if(Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began && !Scoll.CheckUIEventSystem(touch.position, touch.fingerId))
				{
					curShootAnimData.RestoreAnimSpeed();
				}
			}
		}
	}
	
	private void SetCameraAnimSpeed(float speed)
	{
		cameraAnim[CameraAnim_Ready].speed = speed;
	}

	private bool UpdateBallPoint()
	{
		float dotProduct = Vector3.Dot(PlayerControl.self.tr.forward, ballPoint.position - PlayerControl.self.tr.position);
		if(dotProduct <= 0)
		{
			// Pulls the player back by the overshoot, so it stands level with ballPoint along its
			// forward direction. Setting eWorldCup enables the shot logic and pause handling in
			// LateUpdate.
			PlayerControl.self.tr.position += PlayerControl.self.tr.forward * dotProduct;
			Master.gameMode = GameMode.eWorldCup;
			curShootAnimData.PlayShootAnim();
			isGamePause = false;
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Records and zeroes the speed of only the first playing clip in each Animation.
	/// Time.timeScale is saved and zeroed only while a shot is running, and ResumeGame restores
	/// under the same condition.
	/// </summary>
	private void PauseGame()
	{
		if(!isGamePause)
		{
			isGamePause = true;
			curPlayerAnimName = curCameraAnimName = curGoalKeeperAnimName = null;
			foreach(AnimationState state in PlayerControl.self.modeCtrl.ani)
			{
				if(PlayerControl.self.modeCtrl.ani.IsPlaying(state.name))
				{
					curPlayerAnimName = state.name;
					curPlayerAnimSpeed = state.speed;
					state.speed = 0;
					break;
				}
			}
			foreach(AnimationState state in cameraAnim)
			{
				if(cameraAnim.IsPlaying(state.name))
				{
					curCameraAnimName = state.name;
					curCameraAnimSpeed = state.speed;
					state.speed = 0;
					break;
				}
			}
			foreach(AnimationState state in goalKeeperAnim)
			{
				if(goalKeeperAnim.IsPlaying(state.name))
				{
					curGoalKeeperAnimName = state.name;
					curGoalKeeperAnimSpeed = state.speed;
					state.speed = 0;
					break;
				}
			}
			if(curState != State_None)
			{
				curTimeScale = Time.timeScale;
				Time.timeScale = 0;
			}
		}
	}

	private void ResumeGame()
	{
		if(isGamePause)
		{
			isGamePause = false;
			if(!string.IsNullOrEmpty(curPlayerAnimName))
			{
				PlayerControl.self.modeCtrl.ani[curPlayerAnimName].speed = curPlayerAnimSpeed;
			}
			if(!string.IsNullOrEmpty(curCameraAnimName))
			{
				cameraAnim[curCameraAnimName].speed = curCameraAnimSpeed;
			}
			if(!string.IsNullOrEmpty(curGoalKeeperAnimName))
			{
				goalKeeperAnim[curGoalKeeperAnimName].speed = curGoalKeeperAnimSpeed;
			}
			if(curState != State_None)
			{
				Time.timeScale = curTimeScale;
			}
		}
	}
}
