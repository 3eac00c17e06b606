/*
 * Moves the player character along the track and settles what happens when it is hurt, dies or
 * comes back to life. Each LateUpdate picks a movement routine from characterState (old or new
 * road, spline or free running) and Master.gameMode (normal, fly, high jump, monkey jump,
 * acceleration, rope, mount riding). That routine moves the CharacterController; then distance and
 * score are updated. Input is kept as one pending gesture set by SetGestureId, which the apply*
 * routines turn into lane changes, jumps and slides. Collision and trigger handlers lead to
 * DoHurt, SetDead or using up a helmet. SetDead starts PlayDieAnim, which either calls
 * SurrectionPlayer by itself or shows the death UI. Life, score, distance, coins, red envelopes
 * and run time are stored offset by randomCode, so Init rolls randomCode before it assigns any of
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	/// <summary>
	/// 玩家控制
	/// </summary>
public class PlayerControl:MonoBehaviour
	{
		
		/// <summary>
		/// Phases of Fly(): Up rises while flyOffsetY stays positive, Forward lasts until upTime
		/// passes flyTime, End releases the role from the flyer, and Down falls until the
		/// controller is grounded and EndFly runs.
		/// </summary>
		private enum FlyState{
			Up,Forward,Down,End,Dispatch
		}

        /// <summary>
        /// Written by GetTargetPos from whichever world velocity axis is larger than half the base
        /// speed.
        /// </summary>
        public enum MoveDirection{
            PositiveZ,NegativeZ,PositiveX,NegativeX
        }

        /// <summary>
        /// Chooses the branch in ShowDeadUI: when true it reports survival success, otherwise it
        /// opens the pre-death UI. Awake resets it to false.
        /// </summary>
        private bool isAutoSuss = false;


        /// <summary>
        /// 水平移动速度
        /// </summary>
		public  float speed = 6;

		/// <summary>
		/// 提速
		/// </summary>
		public float[] speedAdd = new float[]{3,2,1};
		
		public float[] speedStart = new float[]{200,250,290};

        public float speedMax = 300;

		/// <summary>
		/// 变道速度
		/// </summary>
		public float  shiftSpeed = 20;
		
		
		/// <summary>
		/// 跳跃初速度
		/// </summary>
		public  float jumpSpeed = 8.0f;
		
		
		/// <summary>
		/// 重力加速度
		/// </summary>
		public  float gravity = 20.0f;


        /// <summary>
        /// The sealShiftSpeed, sealJumpSpeed and sealGravity values replace shiftSpeed, jumpSpeed
        /// and gravity in GetShiftSpeed, GetJumpSpeed and GetGravity whenever the mode is TigerRun
        /// and isTiger is false.
        /// </summary>
        [HowinInspectorLabel("骑海豹变道速度")]
        public float sealShiftSpeed = 20;
        
        
        /// <summary>
        /// 跳跃初速度
        /// </summary>
        [HowinInspectorLabel("骑海豹跳跃初速度")]
        public float sealJumpSpeed = 8.0f;
        
        
        /// <summary>
        /// 重力加速度
        /// </summary>
        [HowinInspectorLabel("骑海豹重力加速度")]
        public float sealGravity = 20.0f;


        /// <summary>
        /// In TigerRun without the tiger, speedMulti returns sealRunSpeed / speed. With the field
        /// defaults that is 300 / 6 = 50 times the base forward speed.
        /// </summary>
        [HowinInspectorLabel("骑海豹骑行速度")]
        public float sealRunSpeed = 300;
        
        /// <summary>
        /// Lateral distance for one lane. The target offset is curPath * MaxShift, so with the
        /// default of 1 the lanes -1, 0 and 1 sit at offsets -1, 0 and 1.
        /// </summary>
        public float MaxShift = 1;
		
		public float MaxJump = 3;
		
		/// <summary>
		/// 操作反应时间
		/// </summary>
		public float respondTime = 0.5f;

		/// <summary>
		/// Shake preset passed to CameraFollow by both DoHurt and SetDead.
		/// </summary>
		public int hurtCameraShakeID = 1;

        /// <summary>
        /// 护盾爆炸特效位置
        /// </summary>
        [HowinInspectorLabel("护盾爆炸特效位置")]
        public Vector3 smokePos = new Vector3(0,0.1447563f,2.708374f);

		/// <summary>
		/// The one lane that may not be shifted into. Shift checks compare curPath - 1 and curPath
		/// + 1 against it, so -2 can never match a neighbour of lanes -1..1 and means no lane is
		/// blocked. DeletePath sets it and UnDeletePath restores -2.
		/// </summary>
		int dirtPath = -2;
		
		/// <summary>
		/// Local-space velocity in units per second: y holds the vertical speed from jumps and
		/// gravity, z the forward speed. It is turned into world space with TransformDirection
		/// before each Move.
		/// </summary>
		Vector3 moveDirection = Vector3.zero;

		/// <summary>
		/// Latest world-space velocity given to the controller; GetTargetPos reads it to classify
		/// the heading.
		/// </summary>
		public Vector3 moveDirectionWorld = Vector3.zero;
		
		 
		/// <summary>
		/// 玩家生命总数
		/// </summary>
	    int _life = 1;
		
		/// <summary>
		/// Time spent in Fly; every non-fly branch of LateUpdate sets it back to 0 each frame, and
		/// LateUpdate kills the player with FallOff when it goes past maxFlyTime.
		/// </summary>
		float flyedTime = 0;
		
		/// <summary>
		/// Upper bound on flight length: StartFly clamps the requested time to it, and Fly clamps
		/// flyedTime to it.
		/// </summary>
		float maxFlyTime = 30;

        public bool isDefeatBoss = false;

		/// <summary>
		/// True while no blink cycle is running. UpdateEffect starts PlayerBlink only when it is
		/// true, so at most one blink coroutine runs at a time.
		/// </summary>
		bool isInvisible = true;

		/// <summary>
		/// Per-frame distance written by UpdateData, scaled by 0.1 from the controller speed.
		/// </summary>
		float perDis = 0;
        /// <summary>
        /// Height kept above the spline while flying on a spline road. SplineRun and NewSplineRun
        /// never let it go below 20.
        /// </summary>
        float splineFlyOffY = 0;


        /// <summary>
        /// Reset by Init. EndFIFA sets isEnterFIFA to true when the player is put back on the road.
        /// </summary>
        public bool isEnterCaiHong = false;
        public bool isEnterFIFA = false;
        public bool isShowBox = false;
        /// <summary>
        /// Init sets this to true at the start of each run.
        /// </summary>
        public bool canGetActTreature = false;

        /// <summary>
        /// 重生逻辑
        /// </summary>
        DeathRelayData relayData = null;




        /// <summary>
        /// Shoe effect objects cached by role id, so SetShoes can reuse an existing effect instead
        /// of asking the interface for a new one.
        /// </summary>
        public Dictionary<int, GameObject> tempShoesEffect = new Dictionary<int, GameObject>();


        /// <summary>
        /// While true, NormalRun only advances playTime and returns, so the player does not move or
        /// take shift, jump or slide input.
        /// </summary>
        public bool isMonkeyJumpTempFlag = false;
		

		/// <summary>
		/// 放弃舞台时间
		/// </summary>
		float totleTime = 1800;
		
		
		/// <summary>
		/// 提出警告间隔时间
		/// </summary>
		float tipTime = 1;
		
		/// <summary>
		/// 飞行总时间
		/// </summary>
		float flyTime = 5;
		
		
		/// <summary>
		/// 飞行高度
		/// </summary>
		float flyOffsetY = 0;
		
		
		/// <summary>
		/// Current running speed. In Normal mode speedMulti returns min(2, curSpeed / speed); Init
		/// sets it to speed, which gives a multiplier of 1.
		/// </summary>
		public float curSpeed = 0;
		

		
		/// <summary>
		/// 是不是在地上
		/// </summary>
		[HideInInspector]
		public bool isGrounded = true;
		
		
		public float v0 = 10;


		/// <summary>
		/// Seconds since the current jump began. It drives the jump curve, and it must exceed 0.5
		/// before a grounded controller counts as a landing.
		/// </summary>
		public float doingJumpTime = 0;//跳跃时间

		
		/// <summary>
		/// Sliding Time
		/// </summary>
		float doingSlideTime = 0;



		
		/// <summary>
		/// 采虹前所在路径
		/// </summary>
		int beforeCaiHongPath = 0;	
		
		
		/// <summary>
		/// 飞行器类型 普通飞行器为1  
		/// </summary>
		public int flyType = 1;
		
		
		/// <summary>
		/// resurrection position
		/// </summary>
		public Vector3 surrectionPoint = Vector3.zero;

        /// <summary>
        /// resurrection path
        /// </summary>
        public int surrectionPath = 0;
		
		/// <summary>
		/// Blocks lane changes from gestures. Set by LockShiftPath and LockShift, cleared by
		/// UnlockShift, Init, DestroyAll and SurrectionPlayer.
		/// </summary>
		bool isLockShift = false;

        /// <summary>
        /// Blocks jump and slide: while set, an Up or Down gesture is thrown away instead of acted
        /// on.
        /// </summary>
        bool isLockAction = false;

		/// <summary>
		/// Pool of award sparks handed back through ReleaseAwardSpard. createAwardSpard takes them
		/// out oldest first before it creates new ones.
		/// </summary>
		List<GameObject> hideSparkList = new List<GameObject>();
		
		/// <summary>
		/// Together with sameColliderCD, this stops the same obstacle collider from triggering
		/// OnTriggerEnter again within 2 seconds.
		/// </summary>
		GameObject lastObstacle = null;

        public bool isChangeDirec = false;

        /// <summary>
        /// Static reference set in Awake; other components and this class itself reach the player
        /// through it.
        /// </summary>
        public static PlayerControl self;
        public Vector3 target;
        /// <summary>
        /// Target lane, kept within -1..1 by the shift rules. The lateral target is curPath *
        /// MaxShift.
        /// </summary>
        public int curPath;
        public float playTime;
        /// <summary>
        /// Elapsed time along the old-road SplineController. SetSplineController resets it so the
        /// curve is sampled from its start.
        /// </summary>
        float splineTime;
        /// <summary>
        /// The pending gesture. SetGestureId overwrites it, so only the latest one is kept, and the
        /// apply* routines set it back to None when they consume it.
        /// </summary>
        Gesture m_gestureId;
        [HideInInspector]
        public CharacterController controller;
        [HideInInspector]
        public bool isRoadSpline;
        /// <summary>
        /// Together with invincibleTime: SetInvincible sets both, and UpdateEffect counts the time
        /// down and clears the flag through StopPlayerBlink once the time goes below zero.
        /// </summary>
        public bool invincible;
        float invincibleTime;
        public SplineController splineCtrl;
        public PlayerRopeFlap ropeFlap;
        public GameObject role;
        public ModelControl modeCtrl;
        public GameObject pet;
        public PetControl petControl;
        public HunterControl hunterControl;
        public PlayerState playerState;
        /// <summary>
        /// Transform cached in Awake and used instead of transform throughout.
        /// </summary>
        [HideInInspector]
        public Transform tr;
        /// <summary>
        /// Renderers of the current role model. createRole refreshes them, and PlayerBlink and
        /// StopPlayerBlink switch them off and on.
        /// </summary>
        SkinnedMeshRenderer[] skinnedMeshRenderers;
        public GameObject CollisionSmoke;
        public GameObject accSpark;
        public GameObject bombSpark;
        /// <summary>
        /// Raw stored values that include the randomCode offset. Read and write them only through
        /// the Score, PlayCoin, Distance, RunTime and RedEnvelope properties.
        /// </summary>
        float score;
        int coin;
        float distance;
        public float level;
        public float disCheck;
        float runTime;
        int redEnvelopeCount;
        public GameObject flyerPrefab;
        public GameObject flyerPrefab2;
        public GameObject flyerPrefab3;
        public GameObject magnetPrefab;
        public GameObject TigerPrefab;
        public GameObject sealPrefab;
        public GameObject sealQiangPrefab;
        public GameObject swimEffectPrefab;
        public GameObject swimEffect2Prefab;
        public GameObject swimJumpEffectPrefab;
        public GameObject swimExitEffectPrefab;
        public GameObject swimStartEffectPrefab;
        public GameObject ballPrefab;
        int deadNum;
        public GameObject shadow;
        /// <summary>
        /// Offset added to life, coin, score, distance, run time and red envelopes when stored.
        /// Init rolls it with the int overload of Random.Range, which gives -100 to 99.
        /// </summary>
        [HideInInspector]
        public int randomCode;
        /// <summary>
        /// When set, SurrectionPlayer places the player at the SplineStart of the current map node
        /// and resets that node's BuildGroup.
        /// </summary>
        public bool isRecycleRoad;
        public CharacterState characterState;
        /// <summary>
        /// Track direction data for the new road. LateUpdate refreshes it after movement, so
        /// NewNormalRun and NewAcc read the value from the previous frame.
        /// </summary>
        public TrackInfo groundTrackInfo;
        bool isSwimming;
        bool isSwimStart;
        bool isSwimExit;
        Transform ballPoint;
        [HideInInspector]
        public GameObject football;
        /// <summary>
        /// The controller's original skinWidth, captured in Awake and written back in DestroyAll.
        /// </summary>
        [HideInInspector]
        public float skinWidth;
        Animation ani;
        public GameObject Bullet;
        /// <summary>
        /// Seconds left in which the same obstacle collider is ignored. OnTriggerEnter sets it to 2
        /// and LateUpdate counts it down to 0.
        /// </summary>
        float sameColliderCD;
        bool isWorldCupDie;
        /// <summary>
        /// Lateral displacement for one frame on the new road. It is a position correction, so it
        /// is added to Move without being scaled by deltaTime.
        /// </summary>
        Vector3 shiftDir;
        public Vector3 splinePos;
        Vector3 fairyPos;
        Vector3 shiftDirection;
        float doingShiftTime;
        Vector3 middlePosition;
        /// <summary>
        /// Direction of a lane change in progress: -1 left, 1 right, 0 when curOffX has settled on
        /// its target.
        /// </summary>
        [HideInInspector]
        public int shiftDirect;
        RaycastHit rayHit;
        /// <summary>
        /// Position from the previous frame; calcMotion measures forward travel as the change from
        /// it.
        /// </summary>
        public Vector3 preLocation;
        /// <summary>
        /// Counts frames in which forward travel stayed under 0.1; calcMotion wraps it back to 0 at
        /// 5.
        /// </summary>
        int cantMoveCount;
        /// <summary>
        /// Timer shared by Fly, HighJump, MonkeyJump and Acc. Each Start* method and
        /// EndFly/EndHighJump reset it, so only one of these modes can use it at a time.
        /// </summary>
        float upTime;
        float flySpeed;
        float flyGravity;
        FlyState flyState;
        public bool isHighJump;
        float highJumpSpeed;
        float highJumpGravity;
        public bool isStartMonkeyJump;
        float monkeyJumpForwardSpeed;
        float monkeyJumpUpSpeed;
        float monkeyJumpGravity;
        bool isJumpBeforeSlide;
        /// <summary>
        /// Current lateral offset from the lane origin. It moves toward curPath * MaxShift each
        /// frame.
        /// </summary>
        public float curOffX;
        float curOffY;
        public bool isJump;
        public bool isSlide;
        /// <summary>
        /// Distance already covered along MapManager's new-road spline; OnCharacterStateChange
        /// resets it to 0.
        /// </summary>
        float curSplineDis;
        /// <summary>
        /// Smoothed road orientation. It is moved toward the track tangent at rate 10 per second so
        /// the player turns gradually at bends.
        /// </summary>
        Quaternion roadRot;
        /// <summary>
        /// Origin for lateral offsets on the old road and reference for the fall-off line: falling
        /// 1200 below its y counts as a fall.
        /// </summary>
        public Vector3 mapStartPoint;
        Vector3 beforeCaiHongPos;
        Vector3 beforeCaiHongRot;
        GameObject flyer;
        /// <summary>
        /// Horizontal flight time of a new-road bounce, computed by GetBounceSpeedY and used by
        /// NewHighJump to clip its final step.
        /// </summary>
        float bounceTotalTime;
        float bounceSpeed;
        float bounceTime;
        Vector3 bounceDiretion;
        Vector3 bounceTarget;
        bool isNewRoadHighJump;
        float accSpeed;
        float accTime;
        /// <summary>
        /// How the current death happened. It selects the die animation and sound, the sinking in
        /// LateUpdate, and whether the hunter taunts.
        /// </summary>
        DeadMode deadMode;
        /// <summary>
        /// Camera pose captured when the player dies, so SurrectionPlayer can restore the view from
        /// before the death motion.
        /// </summary>
        Vector3 deadCameraPos;
        Quaternion deadCameraRot;
        /// <summary>
        /// True while the hunter taunt started by SetDead is running; PlayDieAnim waits up to about
        /// 5 seconds for it before showing the death UI.
        /// </summary>
        bool isHunterTaunt;
        /// <summary>
        /// Each of these revives is allowed only while its counter is 0, so each works once per
        /// run; Init sets the counters back to 0.
        /// </summary>
        int petReviveNum;
        int roleReviveNum;
        int deathRelayNum;
        /// <summary>
        /// One-shot callback: SurrectionPlayer calls it with 10 and then clears it.
        /// </summary>
        public System.Action<float> resurrectClearObstcleEvent;
        /// <summary>
        /// One-shot callback from ForkHurt. DoHurt calls and clears it on a survivable hit;
        /// otherwise SurrectionPlayer calls it in place of the usual repositioning.
        /// </summary>
        public System.Action forkDeadEvent;
        public GameObject awardSpark;
        Vector3 tempPosition;
        GameObject tempSpark;
        public GameObject magnetObject;
        public GameObject mushSpark;
        /// <summary>
        /// Which mount is used in TigerRun: true for the tiger, false for the seal. It changes
        /// speeds, jump values and animation routing.
        /// </summary>
        bool isTiger;
        /// <summary>
        /// The mount object created by StartTigerDrive. EndDriverTiger, Init and SurrectionPlayer
        /// destroy it.
        /// </summary>
        GameObject tigerDrive;
        Animation tigerAni;
        /// <summary>
        /// Set when a helmet absorbs a hit and cleared at the start of each Update. Other hits in
        /// the same frame then do no damage, because collisions happen during the Move calls in
        /// LateUpdate, after Update.
        /// </summary>
        bool frameProtect;
        public MoveDirection moveDir;
        GameObject swimEffect;
        GameObject swimJumpEffect;
        GameObject swimStartEffect;
        /// <summary>
        /// Filled on first use by PlaySwimJumpEffect and cleared together with the jump effect
        /// object.
        /// </summary>
        ParticleSystem[] swimJumpParticles;
        /// <summary>
        /// Filled once, when the first exit effect is created; later exits replay the same
        /// particles.
        /// </summary>
        ParticleSystem[] swimExitParticles;
        public GameObject objShieldParticle;
		
		/// <summary>
		/// Must run before other objects use self. Sets the singleton, caches the transform,
		/// Animation and CharacterController, hides the shadow and records the original skin width.
		/// </summary>
		void Awake(){
			self = this;
			tr = transform;
            BearUIManager.getInstance().initialize(new BearUIInfImpl());
            isAutoSuss = false;

			ani = GetComponent<Animation>();
			shadow.SetActive(false);
            controller = GetComponent<CharacterController>();
            // Kept so DestroyAll can restore the value if something changes controller.skinWidth
            // during a run.
            skinWidth = controller.skinWidth;
		}
		
		#region unity event method
		/// <summary>
		/// Lets the rope controller draw its gizmos in the editor.
		/// </summary>
		public void OnDrawGizmos(){
            ropeFlap.OnDrawGizmos();
		}

		#endregion


        #region initialization of the data 
        /// <summary>
        /// Resets every per-run value before a new run. StartGame calls it before InitRole.
        /// </summary>
        public void Init()
        {
            // Has to come before any of the offset properties below is assigned. Example: with
            // randomCode 37, setting life to 1 stores 38, and the getter returns 38 - 37 = 1.
            randomCode = UnityEngine.Random.Range(-100, 100);
            // When the interface object exists, life comes from it and its per-level counters are
            // reset; otherwise life comes from AssetManager.
            if (PriviVelManager.getInstance().mInf != null)
            {
                PriviVelManager.getInstance().mInf.SetAwardDis(0);
                PriviVelManager.getInstance().mInf.SetSingleSurvivalCount(0);
                life = PriviVelManager.getInstance().mInf.GetCurLife();
                PriviVelManager.getInstance().mInf.LevelInit();
            }
            else
            {
                life = AssetManager.self.life;
            }
            // New tables for each run; AvoidObstacles and ReachItems index them, so they need Init
            // to have run first.
            avoidObstacles = new Hashtable();
            reachItems = new Hashtable();
            //启动游戏模式为普通模式
            Master.gameMode = GameMode.Normal;
            invincible = false;
            deadNum = 0;

            petReviveNum = 0;
            roleReviveNum = 0;
            deathRelayNum = 0;
            dirtPath = -2;
            curPath = 0;
            curOffX = 0;
            curOffY = 0;
            accTime = 0;
            RunTime = 0;
            Distance = 0;
            Score = 0;
            PlayCoin = 0;
            RedEnvelope = 0;
            // With curSpeed equal to speed, speedMulti starts at 1 in Normal mode.
            curSpeed = speed;
            isDefeatBoss = false;
            // Removes a mount left over from a previous run.
            if (tigerDrive)
            {
                Destroy(tigerDrive);
                tigerDrive = null;
            }
            if (hunterControl) hunterControl.gameObject.SetActive(false);
            CameraFollow.self.StopSmoothCameraShake();
            disCheck = 1;
            moveDirection = new Vector3(0, 0, speed);
            transform.rotation = Quaternion.identity;
            // Init puts the player one unit up; InitRole, called next by StartGame, moves it to
            // the origin.
            transform.position = Vector3.up;
            isEnterCaiHong = isEnterFIFA = false;
            canGetActTreature = true;
            isRecycleRoad = false;
            UnlockShift();
            UnLockAction();
            if (!QualityManager.isLow) shadow.SetActive(true);
        }

        //玩家开始游戏
        public void StartGame()
        {
            // Order matters: Init resets counters and rolls randomCode, InitRole builds the model,
            // the fairy is set up, the mode is chosen, and only then is the first map added.
            Init();
            InitRole();
            FairyControl.self.InitFairy();
            Master.gameMode = GameMode.Normal;
            // The guide mode replaces Normal when the interface reports the guide is active, and
            // the guide's play info is reset.
            if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide())
            {
                Master.gameMode = GameMode.Guide;
                PriviVelManager.getInstance().mInf.ResetPlayInfo();
            }
            MapManager.Instance.AddFirstMap();
        }

        /// <summary>
        /// Clears every movement and swim flag, places the player at the origin, rebuilds the role
        /// model and sets up the rope controller for this player.
        /// </summary>
        public void InitRole()
        {
            isGrounded = true;
            isLockShift = false;
            isLockAction = false;
            isJump = isSlide = isHighJump = isStartMonkeyJump = false;
            isNewRoadHighJump = false;
            isSwimming = false;
            isSwimStart = false;
            isSwimExit = false;
            isMonkeyJumpTempFlag = false;
            DestroySwimEffect();
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;
            splineTime = playTime = 0;
            // Every run starts in the 旧版道路普通模式 state until a road changes it.
            characterState = CharacterState.旧版道路普通模式;
            createRole(null);
            middlePosition = transform.position;
            ropeFlap.Init(this);
        }

        /// <summary>
        /// Replaces the role model. The old one is destroyed first, then the new one is taken from
        /// newModel, from the interface, or from the Resources path built from AssetManager's
        /// roleId. It is attached to the player with zero local offset and gets a new ModelControl.
        /// </summary>
        public void createRole(GameObject newModel = null)
        {
            if (role)
            {
                Destroy(role);
                role = null;
            }
            if (newModel == null)
            {
                if (PriviVelManager.getInstance().mInf != null)
                {
                    role = PriviVelManager.getInstance().mInf.CreateRole();
                }
                else
                {
                    // DontRequireReceiver means a model without an Init method is accepted without
                    // an error.
                    role = Instantiate(Resources.Load("Player/GameModel/Player_" + AssetManager.self.roleId)) as GameObject;
                    role.name = "PlayerModel";
                    role.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                role = newModel;
            }
            if (role != null)
            {
                role.transform.parent = tr;
                role.transform.localPosition = Vector3.zero;
                role.transform.localRotation = Quaternion.identity;
                // The child named "ball" is where CreateFootball and ResetFootball attach the
                // football; if it is missing, no football is created.
                ballPoint = FindChildByName(role.transform, "ball");
                // Kept for the blink effect, so it has to be refreshed whenever the model changes.
                skinnedMeshRenderers = role.GetComponentsInChildren<SkinnedMeshRenderer>();
                modeCtrl = role.AddComponent<ModelControl>();
                if (PriviVelManager.getInstance().mInf != null)
                {
                    bool isUnlock = PriviVelManager.getInstance().mInf.IsShoesUnlock();
                    SetShoes(role, isUnlock);
                }
            }
        }

        /// <summary>
        /// Hides every cached shoe effect, keeps the one stored for the current role id, or creates
        /// one and caches it, then shows it only when isUnlock is true. Among cached effects, at
        /// most the current role's stays active.
        /// </summary>
        public void SetShoes(GameObject obj, bool isUnlock)
        {
            GameObject shoeEffect = null;
            PriviVelManager.getInstance().mInf.SetShoesShowAndHide(obj, isUnlock);
            int roleId = PriviVelManager.getInstance().mInf.GetRoleId();
            foreach (KeyValuePair<int, GameObject> pair in tempShoesEffect)
            {
                pair.Value.SetActive(false);
                if (pair.Key == roleId)
                {
                    shoeEffect = pair.Value;
                }
            }
            if (shoeEffect == null)
            {
                shoeEffect = PriviVelManager.getInstance().mInf.GenerateShoeEffect();
                shoeEffect.transform.parent = transform;
                shoeEffect.transform.localPosition = Vector3.zero;
                shoeEffect.transform.localRotation = Quaternion.identity;
                // Overwrite or add, so the table keeps exactly one effect per role id.
                if (tempShoesEffect.ContainsKey(roleId))
                {
                    tempShoesEffect[roleId] = shoeEffect;
                }
                else
                {
                    tempShoesEffect.Add(roleId, shoeEffect);
                }
            }
            shoeEffect.SetActive(isUnlock);
        }

        /// <summary>
        /// Shows the shoes no matter the unlock state, with the interface calls for the tip and the
        /// in-game id before and after.
        /// </summary>
        public void SetShoesShowToHide()
        {
            PriviVelManager.getInstance().mInf.GetShoesShowTip();
            SetShoes(role, true);
            PriviVelManager.getInstance().mInf.SetShoesInGameId();
        }

        /// <summary>
        /// Creates the pet from PetManager and places it at a fixed local offset above and beside
        /// the player.
        /// </summary>
        void InitPet()
        {
            pet = PetManager.instance.CreatePet();
            pet.transform.parent = tr;
            pet.transform.localPosition = new Vector3(4, 11.8f, 3);
            petControl = pet.GetComponent<PetControl>();
        }

        /// <summary>
        /// Creates the football only when the model has a "ball" child, and resets its local
        /// transform so it sits exactly on that point.
        /// </summary>
        public void CreateFootball()
        {
            if (ballPoint)
            {
                football = (GameObject)Instantiate(ballPrefab);
                football.transform.parent = ballPoint;
                football.transform.localPosition = Vector3.zero;
                football.transform.localRotation = Quaternion.identity;
                football.transform.localScale = Vector3.one;
                football.SetActive(true);
            }
        }

        /// <summary>
        /// Puts an existing football back on the ball point with its local transform reset and
        /// makes it visible.
        /// </summary>
        public void ResetFootball()
        {
            if (football)
            {
                football.transform.parent = ballPoint;
                football.transform.localPosition = Vector3.zero;
                football.transform.localRotation = Quaternion.identity;
                football.transform.localScale = Vector3.one;
                football.SetActive(true);
            }
        }

        public void DestroyFootball()
        {
            if (football)
            {
                Destroy(football);
                football = null;
            }
        }

        /// <summary>
        /// Destroys the flyer, the football and the role model, unlocks input, and restores the
        /// controller's original skin width.
        /// </summary>
        public void DestroyAll()
        {
            if (flyer != null)
            {
                Destroy(flyer);
                flyer = null;
            }
            DestroyFootball();
            if (role != null) Destroy(role.gameObject);
            UnlockShift();
            UnLockAction();
            mapStartPoint = Vector3.zero;
            controller.skinWidth = skinWidth;
        }

        /// <summary>
        /// Clears frameProtect at the start of each frame. With no interface object, pressing R
        /// while dead brings the player back and sets the state to Running.
        /// </summary>
        void Update()
        {
            frameProtect = false;
            if (PriviVelManager.getInstance().mInf == null && Master.gameState == GameState.Dead)
            {
                if (Input.GetKeyDown(KeyCode.R))
                {
                    SurrectionPlayer();
                    self.UnLockAction();
                    Master.gameState = GameState.Running;
                }
            }
        }
        #endregion

        #region 色某功能
        public void StartCaiHong()
        {
        }

        /// <summary>
        /// Returns from the stage to the saved position 50 units ahead, in lane 0, with 3 seconds
        /// of invincibility. DispatchFlyer runs before the flyer is destroyed so the role, which
        /// hangs under the flyer, is moved back to the player first and not destroyed with it.
        /// </summary>
        public void EndCaiHong()
        {
            LockShiftPath();
            DispatchFlyer();
            EndFly();

            dirtPath = -2;
            shiftDirect = 0;

            accTime = 0;

            if (flyer)
            {
                Destroy(flyer);
                flyer = null;
            }

            SetInvincible(3f);

            Camera.main.transform.position = beforeCaiHongPos;
            // Camera and player get the same saved rotation, so forward for the 50-unit step below
            // matches the camera.
            Camera.main.transform.localEulerAngles = tr.localEulerAngles = beforeCaiHongRot;
            mapStartPoint = beforeCaiHongPos;
            tr.position = new Vector3(beforeCaiHongPos.x, beforeCaiHongPos.y, beforeCaiHongPos.z);
            tr.position += tr.forward * 50;
            curPath = 0;
            curOffX = 0;
            curOffY = 0;
            UnlockShift();
        }

        public void StartFIFA()
        {
        }

        /// <summary>
        /// Same return as EndCaiHong but without any flyer handling; it also locks the lane to 0
        /// and marks isEnterFIFA.
        /// </summary>
        public void EndFIFA()
        {
            LockShiftPath(0);

            isEnterFIFA = true;

            dirtPath = -2;
            shiftDirect = 0;

            accTime = 0;

            SetInvincible(3f);

            Camera.main.transform.position = beforeCaiHongPos;
            Camera.main.transform.localEulerAngles = tr.localEulerAngles = beforeCaiHongRot;
            mapStartPoint = beforeCaiHongPos;
            tr.position = new Vector3(beforeCaiHongPos.x, beforeCaiHongPos.y, beforeCaiHongPos.z);
            tr.position += tr.forward * 50;
            curPath = 0;
            curOffX = 0;
            curOffY = 0;
            UnlockShift();
              
        }
        #endregion



        #region  游戏运行数据计算 
        /// <summary>
        /// Runs once per frame after Update. It picks the movement routine from characterState and
        /// gameMode, then updates score, effects and the fall-off check; while dead it only sinks
        /// the body.
        /// </summary>
        void LateUpdate() {

        //世界杯剧情模式
        if (MapManager.Instance.isWorldCupScene)
        {
            // In the world cup scene a dead player sinks at 30 units per second. Once the die
            // animation has stopped playing, the penalty game is told the game is over, one time
            // only.
            if(Master.gameState == GameState.Dead)
            {
                moveDirection = new Vector3(0,-30,0);
                moveDirectionWorld = transform.TransformDirection(moveDirection);
                controller.Move(moveDirectionWorld * Time.deltaTime); 
                if(isWorldCupDie && !modeCtrl.ani.isPlaying)
                {
                    isWorldCupDie = false;
                    AssetManager.self.worldCupRoad.GetComponent<ShootPenalty>().GameOver();
                }
                return;
            }
        }
		// In Fairytales mode this class does no movement at all.
		if(Master.gameMode == GameMode.Fairytales)return;
		// Movement runs only while Running and while the rope tutorial is not paused.
		if(Master.gameState == GameState.Running && !ropeFlap.IsTutorialPause()){
            // Counts down the same-obstacle cooldown and stops at 0 instead of going negative.
            if (sameColliderCD > 0)
            {
                sameColliderCD -= Time.deltaTime;
                if (sameColliderCD < 0)
                    sameColliderCD = 0;
            }
			applyAnimation();
			// Any flight that lasts longer than maxFlyTime ends as a fall-off death.
			if(flyedTime > maxFlyTime){
				flyedTime = 0;
				SetDead(DeadMode.FallOff);
			}
			
			//旧版引导线模式-冲浪
			if(characterState == CharacterState.旧版道路引导线模式)
            {
                 
				// On the old spline, Fly only updates flight state and skips its own Move, because
				// SplineRun then sets the position directly from the spline.
				if(Master.gameMode == GameMode.Fly)Fly();
				else flyedTime = 0;
				SplineRun();
            }
			//旧版普通模式-冲浪
            else if (characterState == CharacterState.旧版道路普通模式) {
                // Chooses the routine from the mode; Win leaves the player still. Every branch
                // except Fly zeroes flyedTime.
                switch (Master.gameMode)
                {
                    case GameMode.Fly:
                        Fly();
                        break;
                    case GameMode.MonkeyJump:
                        MonkeyJump();
                        flyedTime = 0;
                        break;
                    case GameMode.HighJump:
                        HighJump();
                        flyedTime = 0;
                        break;
                    case GameMode.Acc:
                        Acc();
                        flyedTime = 0;
                        break;
                    case GameMode.RopeFlap:
                        ropeFlap.OnUpdate();
                        flyedTime = 0;
                        break;
                    case GameMode.Win:
                        break;
                    default:
                        NormalRun();
                        flyedTime = 0;
                        break;
                }
                // Asks the map for the direction toward the next ground piece.
                if (MapManager.Instance.nextGround != null)
                {
                    MapManager.Instance.GetMoveDirectionByGround(tr.position, MapManager.Instance.nextGround, true);
                }
            }
			//新版引导线模式
			else if(characterState == CharacterState.新版道路引导线模式)
            {
				// Same split as the old spline: Fly updates flight height, then NewSplineRun
				// places the player on MapManager's spline.
				if(Master.gameMode == GameMode.Fly)Fly();
				else flyedTime = 0;
				NewSplineRun();
            }
			//新版普通模式
            else {
                // New-road versions of the routines; unlike the old-road switch there is no
                // MonkeyJump or Win case, so both fall through to NewNormalRun.
                switch (Master.gameMode)
                {
                    case GameMode.Fly:
                        Fly();
                        break;
                    case GameMode.HighJump:
                        NewHighJump();
                        flyedTime = 0;
                        break;
                    case GameMode.Acc:
                        NewAcc();
                        flyedTime = 0;
                        break;
                    case GameMode.RopeFlap:
                        ropeFlap.OnUpdate();
                        flyedTime = 0;
                        break;
                    default:
                NewNormalRun();
                        flyedTime = 0;
                        break;
                }

                // Track info is taken after this frame's movement; CheckGroundPath may then switch
                // roads based on the ground under the player.
                groundTrackInfo = MapManager.Instance.GetMoveDirection(tr.position,true);
                MapManager.Instance.CheckSplineState(groundTrackInfo.id);
                CheckGroundPath(false);
            }

            // Scoring and invincibility run only after the movement for this frame.
            calcMotion();
			UpdateEffect();
			// Falling 1200 below the map start counts as death, except while flying.
			if(tr.position.y < mapStartPoint.y - 1200
			   && Master.gameMode != GameMode.Fly){
				SetDead(DeadMode.FallOff);
			}
		}else if(Master.gameState == GameState.Dead && deadMode == DeadMode.Normal){
			moveDirection = new Vector3(0,-30,0);
			moveDirectionWorld = transform.TransformDirection(moveDirection);
			controller.Move(moveDirectionWorld * Time.deltaTime);
		}
		// The hunter is updated every frame, alive or dead.
		if(hunterControl)hunterControl.OnUpdate();
		// When the mode leaves Fly by any path, a remaining flyer is destroyed here.
		if(Master.gameMode != GameMode.Fly && flyer){
			Destroy(flyer);
			flyer = null;
		}
        // Rope sound runs only while playing in the rope mode.
        if (Master.gameState == GameState.Running && Master.gameMode == GameMode.RopeFlap)
            ropeFlap.UpdateSound();
		}
		
		/// <summary>
		/// True for any death except falling off.
		/// </summary>
		public bool IsNotFallOffDead(){
			return Master.gameState == GameState.Dead && ! (deadMode == DeadMode.FallOff) ;
		}
		
		#endregion

        #region player effect method
        /// <summary>
        /// Counts invincibility down and ends the blink once the time is negative. A new
        /// PlayerBlink starts whenever the previous cycle has finished; each cycle lasts 0.5
        /// seconds, so 3 seconds of invincibility gives about six blinks.
        /// </summary>
        void UpdateEffect(){
			if(invincible){
				invincibleTime -= Time.deltaTime;
				if(invincibleTime < 0){
					StopPlayerBlink();
				}
				if(isInvisible)StartCoroutine("PlayerBlink");
			}
		}
		
		/// <summary>
		/// One blink: renderers hidden for 0.1 seconds, then shown for 0.4 seconds before another
		/// blink may start.
		/// </summary>
		IEnumerator PlayerBlink(){
			isInvisible = false;
			for(int i=0;i<skinnedMeshRenderers.Length;i++){
				skinnedMeshRenderers[i].enabled =  false;
			}		
			yield return new WaitForSeconds(0.1f);
			for(int i=0;i<skinnedMeshRenderers.Length;i++){
				skinnedMeshRenderers[i].enabled = true;	
			}		
			yield return new WaitForSeconds(0.4f);
			isInvisible = true;
		}

		/// <summary>
		/// Replaces the remaining time instead of adding to it. Calling SetInvincible(1) while 3
		/// seconds remain leaves only 1.
		/// </summary>
		public void SetInvincible(float time){
			invincible = true;
			invincibleTime = time;
		}
		
		/// <summary>
		/// Ends invincibility at once, makes all renderers visible, and stops any blink that is
		/// running.
		/// </summary>
		void StopPlayerBlink(){
			invincible = false;
			invincibleTime = 0;
			for(int i=0;i<skinnedMeshRenderers.Length;i++){
				skinnedMeshRenderers[i].enabled =  true;
			}		
			StopCoroutine("PlayerBlink");
			isInvisible = true;
		}
		#endregion


        #region player run behaviour 
        /// <summary>
        /// Example: speed 60 and deltaTime 0.02 give perDis 0.12, which adds 0.03 to distance and
        /// 0.24 to score.
        /// </summary>
        void UpdateData(){
			perDis = controller.velocity.magnitude * Time.deltaTime * 0.1f;
			distance += perDis * 0.25f;
			score += perDis * 2;
		}
		
		/// <summary>
		/// Moves along MapManager's spline by distance: speed * speedMulti * deltaTime per frame.
		/// The player is placed on the sampled point, raised while flying, turned toward the
		/// spline's rotation, and then shift, jump and slide add their offsets to that position.
		/// </summary>
		void NewSplineRun(){
		//进入CruseRoad坡道之前的索引
        curSplineDis += Time.deltaTime * speed * speedMulti();

		//控制玩家进入坡道是的移动
		splinePos = MapManager.Instance.spline.GetPointAtDistance(curSplineDis).position;
		//飞行模式
		if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad){
			// The flight height changes by flyOffsetY per second but is never lower than 20.
			splineFlyOffY += flyOffsetY * Time.deltaTime;
			if(splineFlyOffY <= 20){
				splineFlyOffY = 20;
			}
			transform.position = splinePos + new Vector3(0,splineFlyOffY,0);
		}else{
			transform.position = splinePos;
		}
		//道路坡度计算
		Quaternion rqt = MapManager.Instance.spline.GetQuaternionAtDistance(curSplineDis);
		
        // Turns toward the spline rotation at rate 10 per second instead of snapping.
        transform.rotation = Quaternion.Lerp(transform.rotation,rqt,10 * Time.deltaTime);
		
		// These have to come after the position is set from the spline, because they add offsets
		// to it.
		applyShift();
        applyJump();
        applySlide();
		
	}
		
		/// <summary>
		/// Runs forward along the current track segment at speed * speedMulti, faces along the
		/// smoothed road tangent, and then makes one controller Move that combines forward travel,
		/// the lateral correction and vertical speed.
		/// </summary>
		void NewNormalRun(){

			Vector3 moveForward = groundTrackInfo.direct.normalized * speed * speedMulti();//前进方向

			Vector3 curForwardFormula = Vector3.Lerp(groundTrackInfo.direct,groundTrackInfo.nextDirect,groundTrackInfo.percent); ;//道路当前角度切线（作为公式计算）
			// The tangent is blended from this segment's direction to the next one by progress
			// percent, then smoothed into roadRot.
			roadRot = Quaternion.Lerp(roadRot,Quaternion.LookRotation(curForwardFormula),Time.deltaTime * 10);
			
			//角色玩家计算朝向
			Vector3 curForward = roadRot * Vector3.forward; 
			// Flattening the facing keeps the character upright on slopes; slopes affect only the
			// controller's movement.
			curForward.y = 0;
			tr.rotation = Quaternion.LookRotation(curForward.normalized,Vector3.up);

            // Cleared each frame, so a lateral correction applies only in frames where
            // applyNormalShift sets one.
            shiftDir = Vector3.zero;
            // Gestures are processed only in these modes or while the guide is active; in other
            // modes the player keeps running without input.
            if (Master.gameMode == GameMode.Normal || Master.gameMode == GameMode.Boss || Master.gameMode == GameMode.TigerRun || (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide()))
            {
                applyNormalShift();
                applyNormalJump();
                applyNormalSlide();
            }
            // shiftDir is already a displacement, so only the forward and vertical parts are
            // scaled by deltaTime.
            controller.Move(moveForward * Time.deltaTime + shiftDir + Vector3.up * moveDirection.y * Time.deltaTime);

            
		}
		
		/// <summary>
		/// Places the player on the old SplineController at the elapsed time, raised while flying.
		/// The rotation follows the curve at a rate equal to speed, then shift, jump and slide
		/// offset the position.
		/// </summary>
		void SplineRun(){

			splineTime += Time.deltaTime;
            if (Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad)
            {
				splineFlyOffY += flyOffsetY * Time.deltaTime;
				if(splineFlyOffY <= 20){
					splineFlyOffY = 20;
				}
				transform.position = splineCtrl.GetPointAtTime(splineTime) + new Vector3(0,splineFlyOffY,0);
            }
            else {
                transform.position = splineCtrl.GetPointAtTime(splineTime);
            }
            transform.rotation = Quaternion.Lerp(transform.rotation, 
                splineCtrl.GetQuaternionAtTime(splineTime),Time.deltaTime * speed);

			
			// The spline point without the flight lift, kept for other readers.
			splinePos = splineCtrl.GetPointAtTime(splineTime);
			
			// applyShift adds the whole curOffX to the position every frame, which works only
			// because the position was just reset to the spline point above.
			applyShift();
			
			applyJump();
			
			applySlide();
		}
		
		/// <summary>
		/// Moves with the velocity left from the previous frame, then lets shift, jump and slide
		/// (or Slow) set moveDirection for the next frame.
		/// </summary>
		void NormalRun(){
            playTime += Time.deltaTime;

            // A monkey-jump hold freezes the player in place.
            if (isMonkeyJumpTempFlag) return;
			
			moveDirectionWorld = transform.TransformDirection(moveDirection);	
			controller.Move(moveDirectionWorld * Time.deltaTime);	
            if (Master.gameMode == GameMode.Normal || Master.gameMode == GameMode.Boss || Master.gameMode == GameMode.TigerRun || (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide()))
            {
                applyNormalShift();
                applyNormalJump();
                applyNormalSlide();
            }
            else if (Master.gameMode == GameMode.Slow)
			{
				moveDirection.x = 0;
				moveDirection.y = 0;
				moveDirection.z = speed * speedMulti();
			}
			
			// On the ground and not jumping, vertical and sideways speed are cleared and forward
			// speed is restored.
			if(controller.isGrounded && !isJump){
				moveDirection.x = 0;
				moveDirection.y = 0;
				moveDirection.z = speed * speedMulti();
			}
			
			// Riding a mount spawns an acceleration spark each frame.
			if(Master.gameMode == GameMode.TigerRun)CreateAccSpark (1);
			
		}


		
		/// <summary>
		/// Adds run time, enforces the competition time limit, and turns forward travel into
		/// distance and score. It does nothing without the interface object.
		/// </summary>
		void calcMotion(){
            if (PriviVelManager.getInstance().mInf == null) return;

            // Run time counts only outside the guide and is copied to DynamicData.
            if (!PriviVelManager.getInstance().mInf.IsGuide())
            {
				RunTime += Time.deltaTime;//时间叠加,密闭UI事件用到
                DynamicData.RunTime = RunTime;
            }


            // In a competition the run is limited to totleTime (1800 seconds). When it is reached
            // the player dies, the flyer is released and destroyed, and the pre-death UI opens.
            if (!PriviVelManager.getInstance().mInf.IsGuide() && PriviVelManager.getInstance().mInf.isJoinCompetition())
            {
                if (RunTime >= totleTime)
                {
                    life = 0;
                    Master.gameState = GameState.Dead;
                    deadMode = DeadMode.Normal;
                    if (MusicManager.self) MusicManager.self.PauseBackMusic();
                    PriviVelManager.getInstance().mInf.DisableAll();

                    if (flyer != null)
                    {
                        DispatchFlyer();
                        Destroy(flyer);
                        flyer = null;
                    }
                    PriviVelManager.getInstance().mInf.ShowPreDieUI(true);
                    // A PlayerPrefs flag records whether the death came from the time limit; it is
                    // written back to 0 while time remains.
                    PlayerPrefs.SetInt("isShowFuckCount", 1);


                }
                else
                {
                    PlayerPrefs.SetInt("isShowFuckCount", 0);

                    // After tipTime (1 second) the remaining time is shown each frame. Example:
                    // RunTime 1000 shows 800.
                    if (RunTime >= tipTime)
                    {
                        PriviVelManager.getInstance().mInf.showLimitTime(totleTime - RunTime);
                    }


                }
            }

            // Boss fights and the guide give no distance or score.
            if (Master.gameMode == GameMode.Boss || PriviVelManager.getInstance().mInf.IsGuide())
				return;
            if (PriviVelManager.getInstance().mInf.IsGuide()) return;
			// Only travel along the facing counts, and it is capped at 10 units per frame, so a
			// teleport cannot add a large jump in score.
			Vector3 perLocation =  tr.position - preLocation;
			preLocation = tr.position;
			float disTance = Vector3.Dot(tr.forward,perLocation);
            if (disTance > 10) disTance = 10;
	
			// Less than 0.1 units of forward travel counts as standing still and adds nothing.
			if(disTance < 0.1f){
				
				cantMoveCount ++ ;
				
				// The stuck counter only wraps around at 5.
				if(cantMoveCount >= 5){
					
					cantMoveCount = 0;
					
				}
				
			}else{

				cantMoveCount = 0;
				
				// Example: 5 units forward add 0.4 to distance and 0.8 to score.
				Distance += disTance*0.08f;
				
				Score += disTance*0.16f;
                DynamicData.RunScore = Score;
                DynamicData.RunDistance = Distance;
			}
		}
		
		#endregion



        #region 额外道具
        /// <summary>
        /// Lane-change rate: the seal value while riding the seal, otherwise shiftSpeed.
        /// </summary>
        public float GetShiftSpeed(){
			if(Master.gameMode == GameMode.TigerRun && !isTiger){
				return sealShiftSpeed;
			}else return shiftSpeed;
		}
		
		/// <summary>
		/// 输入跳跃初速度
		/// </summary>
		/// <returns></returns>
		public float GetJumpSpeed(){
			// Jump start speed: the seal value while riding the seal, otherwise jumpSpeed.
			if(Master.gameMode == GameMode.TigerRun && !isTiger){
				return sealJumpSpeed;
			}else return jumpSpeed;
		}


		/// <summary>
		/// Gravity for jumps and falling: the seal value while riding the seal, otherwise gravity.
		/// </summary>
		public float GetGravity(){
			if(Master.gameMode == GameMode.TigerRun && !isTiger){
				return sealGravity;
			}else return gravity;
		}

		/// <summary>
		/// Flies forward at speed * 2 (the Fly multiplier) while flyState moves from Up to Forward,
		/// End and Down. In each phase the vertical speed is added to moveDirection and the camera
		/// is adjusted.
		/// </summary>
		void Fly(){
            flyedTime += Time.deltaTime;//飞行总时间
            if (flyedTime > maxFlyTime) {
				flyedTime = maxFlyTime;
			}
        CreateAccSpark(0);

        moveDirection = new Vector3(0,0,speed * speedMulti());//飞行模式前进方向向量
        upTime += Time.deltaTime;//飞行模式升天时间
        
        switch(flyState){
			case FlyState.Up:
				// Vertical speed flySpeed - 0.5 * flyGravity * upTime reaches 0 at upTime = 2 *
				// flySpeed / flyGravity. Example: 20 and 10 switch to Forward after 4 seconds.
				flyOffsetY = flySpeed - 0.5f * flyGravity * upTime;
				moveDirection += new Vector3(0,flyOffsetY,0);
				if(flyOffsetY <= 0){
					flyState = FlyState.Forward;
				}
                // The camera factor follows a sine over the first second. For type 1, sin(1.5π) =
                // -1 gives 0.7 at one second; for other types, sin(0.5π) = 1 gives 1.5. Both match
                // the Forward values, so the camera does not jump.
                if (flyType == 1) CameraFollow.self.SetCameraAttri(1 + Mathf.Sin(Mathf.Min(1, upTime) * Mathf.PI * 1.5f) * 0.3f, 1.5f);
                else CameraFollow.self.SetCameraAttri(1 + Mathf.Sin(Mathf.Min(1, upTime) * Mathf.PI * 0.5f) * 0.5f, 2);
				break;
			case FlyState.Forward:
				// Level flight lasts until upTime passes flyTime.
				if(upTime > flyTime){
					flyState = FlyState.End;
				}
                if (flyType == 1) CameraFollow.self.SetCameraAttri(0.7f, 1.5f);
				else CameraFollow.self.SetCameraAttri(1.5f, 2);
                break;
			case FlyState.End:
                // The type-1 flyer, unless the role is the monkey king, plays a fall-off and waits
                // 1.3 seconds before descending, with the camera easing from 0.7 to 1.0. Every
                // other case releases the role and destroys the flyer at once.
                if (flyType == 1 && PriviVelManager.getInstance().mInf != null && !PriviVelManager.getInstance().mInf.IsMonkeyKing()) {
					CameraFollow.self.SetCameraAttri(0.7f + Mathf.Sin(Mathf.Min(1,upTime- flyTime) * Mathf.PI * 0.5f) * 0.3f,0.8f);
					flyer.GetComponent<FlyerControl>().PlayFallOff();
					modeCtrl.PlayEndFly();
                    if (upTime > flyTime + 1.3f)
                    {
						flyState = FlyState.Down;
						// The destroy is delayed one second, so the Down phase can still move the
						// flyer downward until it is gone.
						Destroy(flyer,1);
						DispatchFlyer();
						SetInvincible(5);
					}	
				}else{
					flyState = FlyState.Down;
					DispatchFlyer();
					Destroy(flyer);
					flyer = null;
					SetInvincible(5);
	                modeCtrl.PlayEndFly();
         		}
			break;
			case FlyState.Dispatch:
				flyer.transform.localPosition = new Vector3(0,upTime,0);
				break;
			case FlyState.Down:
				// While descending, the flyer is offset by twice the time since flyTime, and the
				// player falls with speed flyGravity * (upTime - flyTime) until grounded.
				if(flyer != null)flyer.transform.localPosition = new Vector3(0,(upTime - flyTime) * 2,0);
				flyOffsetY = - flyGravity  * (upTime - flyTime);
				moveDirection += new Vector3(0,flyOffsetY,0);
				if(controller.isGrounded){
					SetInvincible(3);
					CameraFollow.self.SetCameraAttri(1, 1);
					isGrounded = true;
					EndFly();	
				}
				break;
			}
			
			moveDirectionWorld = transform.TransformDirection(moveDirection);	
			// On the old spline the spline sets the position, so Move is skipped here.
			if(characterState != CharacterState.旧版道路引导线模式)controller.Move(moveDirectionWorld * Time.deltaTime);	
			// Lane input still works in flight; applyNormalShift sends turns to the flyer.
			applyNormalShift();
		}
		
		/// <summary>
		/// Moves the role model back under the player with zero local transform. It has to run
		/// before the flyer it hangs under is destroyed.
		/// </summary>
		void DispatchFlyer(){
			role.transform.parent = tr;
			role.transform.localPosition = Vector3.zero;
			role.transform.localRotation = Quaternion.identity;
		}
		
		/// <summary>
		/// Ends flight: a small rebound of -0.1 times curOffY, Normal mode, running animation
		/// allowed again, flyer removed, shadow restored unless quality is low, default camera.
		/// </summary>
		void EndFly(){
			curOffY = -0.1f * curOffY;
			moveDirection.y =  curOffY;
			Master.gameMode = GameMode.Normal;
			modeCtrl.canPlayRun = true;
			if(flyer != null){
				Destroy(flyer);
				flyer = null;
			}
			upTime = 0;
			if(!QualityManager.isLow)shadow.SetActive(true);
			CameraFollow.self.SetCameraAttri(1, 1);
		}
		
		/// <summary>
		/// Old-road high jump: forward at speed, vertical speed highJumpSpeed - 0.5 *
		/// highJumpGravity * upTime. It ends only after at least 1 second on the ground, so the
		/// grounded takeoff frame does not end the jump at once.
		/// </summary>
		void HighJump(){
			moveDirection = new Vector3(0,0,speed * speedMulti());
			upTime += Time.deltaTime;
			float currYSpeed = highJumpSpeed - 0.5f * highJumpGravity * upTime;
			moveDirection += new Vector3(0,currYSpeed,0);
			if(upTime > 1 && controller.isGrounded){
				EndHighJump();
			}
			moveDirectionWorld = transform.TransformDirection(moveDirection);	
			controller.Move(moveDirectionWorld * Time.deltaTime);	
			applyNormalShift();
		}

        /// <summary>
        /// New-road bounce toward a target: moves along bounceDiretion at bounceSpeed with exact
        /// per-step vertical motion. The last step is cut to end exactly at bounceTotalTime, and
        /// the height is then snapped onto the target.
        /// </summary>
        void NewHighJump(){
			float diff;
			bool isItemEnd = false;
			// Example: bounceTotalTime 1.0, bounceTime 0.99, deltaTime 0.02 give a final step of
			// 0.01 with isItemEnd set. After the total time, steps go back to full deltaTime and
			// the fall continues.
			if(bounceTime < bounceTotalTime)
            {
				if((bounceTime + Time.deltaTime) < bounceTotalTime)
                {
					diff = Time.deltaTime;
				}else{
					diff = bounceTotalTime - bounceTime;
					isItemEnd = true;
				}
			}else{
				diff = Time.deltaTime;
			}
			bounceTime += Time.deltaTime;
			Vector3 diffValue = bounceDiretion * bounceSpeed;
			diffValue *= diff;
			// Height change v * dt - 0.5 * g * dt², followed by the speed update, integrates the
			// arc without drift at any frame rate.
			diffValue.y += (highJumpSpeed * diff - 0.5f * highJumpGravity * diff * diff);
			highJumpSpeed -= highJumpGravity * diff;
			controller.Move(diffValue +  (isLockShift?Vector3.zero:shiftDir));
			// Moves vertically by the target's height difference, so the landing height matches
			// the target even after rounding.
			if(isItemEnd)controller.Move(Vector3.up * Vector3.Dot(Vector3.up,bounceTarget - tr.position));
			applyNormalShift();
			// Once a lane change settles, the lateral correction is cleared so it is not used
			// again.
			if(shiftDirect == 0)shiftDir = Vector3.zero;
			if(bounceTime > 1 && controller.isGrounded){
				EndHighJump();
			}
		}

		/// <summary>
		/// Clears all high-jump state and returns to Normal, unlocking shift if a monkey jump or a
		/// new-road jump was running. Both StartHighJump overloads call it first to clear any jump
		/// still running.
		/// </summary>
		void EndHighJump(){
			isGrounded = true;
			curOffY = -0.1f * curOffY;
			moveDirection.y =  curOffY;
			Master.gameMode = GameMode.Normal;
			
			if(isStartMonkeyJump){
				isStartMonkeyJump = false;
				UnlockShift();
			}

			if(isNewRoadHighJump){
				isNewRoadHighJump = false;
				UnlockShift();
			}
			
			isHighJump = false;
			modeCtrl.isPlayHighJump = false;
			modeCtrl.StopHighJump();
			modeCtrl.playEndHighJump();
			upTime = 0;		
		}
		
		/// <summary>
		/// Launches with extra forward speed that falls by 0.8 * gravity per second (clamped to
		/// 0..1000) and vertical speed from the 0.5 * gravity curve. It lands after at least 1
		/// second when grounded. After 8 seconds only base forward speed is applied.
		/// </summary>
		void MonkeyJump(){
        CreateAccSpark(0);
		isHighJump = true;
		moveDirection = new Vector3(0,0,speed * speedMulti());
		if(upTime < 8){
			upTime += Time.deltaTime;
			float currYSpeed = monkeyJumpUpSpeed - 0.5f * monkeyJumpGravity * upTime;
			float currFSpeed = Mathf.Clamp(monkeyJumpForwardSpeed - 0.8f *monkeyJumpGravity * upTime,0,1000);
			moveDirection += new Vector3(0,currYSpeed,0);
			moveDirection += new Vector3(0,0,currFSpeed);
			if(upTime > 1 && controller.isGrounded){
				currYSpeed = -0.1f * currYSpeed;
				moveDirection.y = currYSpeed;
				moveDirection.z = speed * speedMulti();
				Master.gameMode = GameMode.Normal;
				isHighJump = false;
				upTime = 0;
				isGrounded = true;
			}
		}
		moveDirectionWorld = transform.TransformDirection(moveDirection);	
		controller.Move(moveDirectionWorld * Time.deltaTime);	
		applyNormalShift();
	}
		
	/// <summary>
	/// Runs at speed * accSpeed until upTime reaches accTime, then restores Normal, the fairy slide
	/// flag, the camera and normal speed. The lateral correction is added only in the 新版道路普通模式
	/// state.
	/// </summary>
	void Acc(){
                CreateAccSpark(0);
		
		moveDirection = new Vector3(0,0,speed * accSpeed);
		if(upTime < accTime){
			upTime += Time.deltaTime;
		}else{
			Master.gameMode = GameMode.Normal;
            FairyControl.self.isFairySlide = false;
            CameraFollow.self.SetCameraAttri(1f, 1f);
            moveDirection = new Vector3(0, 0, speed * speedMulti());
		}
		moveDirectionWorld = transform.TransformDirection(moveDirection);
        if (characterState == CharacterState.新版道路普通模式)
        {
            controller.Move(moveDirectionWorld * Time.deltaTime + shiftDir);	
        }else controller.Move(moveDirectionWorld * Time.deltaTime);	
		applyNormalShift();
		if(shiftDirect == 0)shiftDir = Vector3.zero;
	}
		
		/// <summary>
		/// New-road acceleration: same timing as Acc, but travel follows the track direction and
		/// facing with the same smoothing as NewNormalRun.
		/// </summary>
		void NewAcc(){
            CreateAccSpark(0);

			Vector3 moveForward = groundTrackInfo.direct.normalized * speed * accSpeed;

			Vector3 curForwardFormula = Vector3.Lerp(groundTrackInfo.direct,groundTrackInfo.nextDirect,groundTrackInfo.percent); ;//道路当前角度切线（作为公式计算）
			roadRot = Quaternion.Lerp(roadRot,Quaternion.LookRotation(curForwardFormula),Time.deltaTime * 10);

			Vector3 curForward = roadRot * Vector3.forward;
			curForward.y = 0;
			tr.rotation = Quaternion.LookRotation(curForward.normalized,Vector3.up);

			if(upTime < accTime){
				upTime += Time.deltaTime;
			}else{
				Master.gameMode = GameMode.Normal;
				FairyControl.self.isFairySlide = false;
				CameraFollow.self.SetCameraAttri(1 ,1);
				moveDirection = new Vector3(0,0,speed* speedMulti());
			}
			applyNormalShift();
			if(shiftDirect == 0)shiftDir = Vector3.zero;


			controller.Move(moveForward * Time.deltaTime + shiftDir + Vector3.up * moveDirection.y * Time.deltaTime);
		}
		
		 
		/// <summary>
		/// create spark(联机模式、正常模式）
		/// </summary>
		/// <param name="yoff"></param>
		public void CreateAccSpark(float yoff = 0){
			// Spawns a spark as a child of the camera, 30 units ahead and 0.8 - yoff below its
			// centre, so it stays in view.
			GameObject obj =  (GameObject)Instantiate(accSpark,transform.position,Quaternion.identity);
			obj.transform.parent = CameraFollow.self.transform;
			obj.transform.localPosition = new Vector3(0,-0.8f + yoff,30);
			obj.transform.localRotation = Quaternion.identity;
		}
		
		/// <summary>
		/// speed calc of player(联机模式、正常模式）
		/// </summary>
		/// <returns></returns>
		public float speedMulti(){
			// Mode multiplier on speed. Example in Normal mode: curSpeed 18 and speed 6 give
			// min(2, 3) = 2. Slow gives 0.2, Fly 2, the tiger 1.5, the seal sealRunSpeed / speed,
			// Win 0, other modes 1.
			if(Master.gameMode == GameMode.Normal){
				return Mathf.Min (2,curSpeed / speed);
			}else if(Master.gameMode == GameMode.Slow){
				return 0.2f;
			}else if(Master.gameMode == GameMode.Fly){
				return 2;
			}else if(Master.gameMode == GameMode.TigerRun){
				if(isTiger){
					return 1.5f;
				}else{
					return sealRunSpeed / speed;
				}
			}else if(Master.gameMode == GameMode.Win){
				return 0;
			}else return 1;
		}


	
	/// <summary>
	/// Consumes a Left or Right gesture. A side raycast of 10 units on layer mask 256 first checks
	/// for a wall; if there is none, the lane changes when the rules allow it, and curOffX then
	/// moves toward the new lane until it settles.
	/// </summary>
	void applyNormalShift(){
			Debug.DrawLine(tr.position + tr.up * 5,tr.up * 5 + tr.position + tr.right.normalized * 5);
			if(m_gestureId == Gesture.Left){
				m_gestureId = Gesture.None;
				if(!isLockShift){
					// A wall within 10 units on the left only plays the hit animation; the lane
					// stays the same.
					if(Physics.Raycast(tr.position + tr.up * 5,-tr.right,out rayHit ,10,256)){
						modeCtrl.playHitLeft();
						if(hunterControl)hunterControl.AddHunterMode(HunterMode.HitLeft);
					}else{
						HunterMode mode = HunterMode.None;
						// In flight the turn goes to the flyer. On foot the shift animation and
						// sound play only when not jumping, sliding or holding a swim animation.
						if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad){
							if(flyer != null)flyer.SendMessage("TurnLeft", SendMessageOptions.DontRequireReceiver);
						}else{
							if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
								modeCtrl.playJumpLeft();
								if(MusicManager.self)MusicManager.self.PlayShift();
								mode = HunterMode.Left;
							}
						}
						// Moving left needs curPath >= 0 and a target lane that is not dirtPath.
						// Example: curPath 0 with dirtPath -2 moves to -1; curPath -1 only plays
						// the hit animation.
						if(curPath >= 0 && curPath - 1 != dirtPath){
							curPath --;
							shiftDirect = -1;
						}else{
							if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
								modeCtrl.playHitLeft();
								//当道路目标位置为-2时 也就是 飞行等道路不允许变道的情况下 玩家向左变道 会调用这个
								mode = HunterMode.HitLeft;
							}
						}
						if(hunterControl)hunterControl.AddHunterMode(mode);
						//暂留时间  4秒
						doingShiftTime = 4;
					}
				}
			}else if(m_gestureId == Gesture.Right){
				m_gestureId = Gesture.None;
				if(!isLockShift){
					// The right-hand ray starts one unit up, not five as on the left.
					if(Physics.Raycast(tr.position + tr.up,tr.right,out rayHit ,10,256)){
						modeCtrl.playHitRight();
						if(hunterControl)hunterControl.AddHunterMode(HunterMode.HitRight);
					}else{
						
						HunterMode mode = HunterMode.None;
						
						if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad){
							if(flyer != null)flyer.SendMessage("TurnRight", SendMessageOptions.DontRequireReceiver);
						}else{
							if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
								modeCtrl.playJumpRight();
								if(MusicManager.self)MusicManager.self.PlayShift();
								mode = HunterMode.Right;
							}
						}
						// Moving right needs curPath <= 0 and a target lane that is not dirtPath,
						// so lane 1 is the rightmost.
						if(curPath <= 0 && curPath + 1 != dirtPath){
							curPath ++;
							shiftDirect = 1;
						}else{
							if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
								modeCtrl.playHitRight();
								mode = HunterMode.HitRight;
							}
						}
						//暂留时间  4秒
						doingShiftTime = 4;
						if(hunterControl)hunterControl.AddHunterMode(mode);
					}
				}
			}
			// During a shift the offset moves toward the target at GetShiftSpeed per second. A
			// wall closer than 2 units in the shift direction sends the player back to the
			// previous lane and reverses shiftDirect.
			if(shiftDirect != 0){//道路偏移逻辑
				curOffX = Mathf.Lerp(curOffX, curPath * MaxShift,Time.deltaTime * GetShiftSpeed());
				if(Physics.Raycast(tr.position,shiftDirect * tr.right,out rayHit,10,256)){
					if(rayHit.distance < 2){
						if(shiftDirect == 1)modeCtrl.playHitRight();
						else modeCtrl.playHitLeft();
						curPath -= shiftDirect;
						shiftDirect = -shiftDirect;
					}
				}
                //设定横向移动
				if(characterState == CharacterState.旧版道路普通模式)
                {
					// Old road: the position along tr.right is set so that its distance from
					// mapStartPoint equals curOffX.
					tr.position += tr.right * (curOffX - Vector3.Dot(tr.right,tr.position - mapStartPoint));
				}
			//移动公式计算


		    else if (characterState == CharacterState.新版道路普通模式){
                    Vector3 dir = Vector3.Cross(tr.up,groundTrackInfo.direct.normalized);
				    
				    // New road: dir is the horizontal side axis of the track. shiftDir carries the
				    // player along dir to the point track start + dir * curOffX.
				    shiftDir = dir * Vector3.Dot(dir, groundTrackInfo.start + dir * curOffX - tr.position);
			    }
			
			onPlayerShift();
			}else{
				// While riding on the old road, the lateral position is kept on the lane even when
				// no shift is running.
				if(Master.gameMode == GameMode.TigerRun && characterState == CharacterState.旧版道路普通模式){
					tr.position += tr.right * (curOffX - Vector3.Dot(tr.right,tr.position - mapStartPoint));
				}
			}
			// Within 0.05 of the target the offset snaps exactly and the shift ends. Example:
			// target -1 with curOffX -0.96 snaps to -1.
			if(shiftDirect != 0 && Mathf.Abs(curOffX  - curPath * MaxShift) < 0.05f){
				curOffX = curPath * MaxShift;
				shiftDirect = 0;
                if (characterState == CharacterState.旧版道路普通模式)
                {
                    tr.position += tr.right * (curOffX - Vector3.Dot(tr.right, tr.position - mapStartPoint));
				}
			else if (characterState == CharacterState.新版道路普通模式){
					Vector3 dir = Vector3.Cross(tr.up,groundTrackInfo.direct.normalized);
					shiftDir = dir * Vector3.Dot(dir, groundTrackInfo.start + dir * curOffX - tr.position);
				}
            }
			// Position recorded for the fairy to follow.
			fairyPos = tr.position;
	}	

	/// <summary>
	/// 左右偏移
	/// </summary>
	/// <returns></returns>
    public bool IsActionShift()
    {
        // True while the offset is 0.05 or more from its lane target; CheckGroundPath skips its
        // work during that time.
        return Mathf.Abs(curOffX - curPath * MaxShift) >= 0.05f;
			}
	

	
	/// <summary>
	/// Old and new-road jump with physics: starts a jump on Up when on the ground, detects landing,
	/// and sets moveDirection.y for the next Move.
	/// </summary>
	void applyNormalJump(){
			if(m_gestureId == Gesture.Up){
				// A locked action drops the Up gesture. An Up arriving during the first 0.6
				// seconds of a jump is dropped; a later one stays pending and starts the next jump
				// after landing.
				if(isLockAction){
					m_gestureId = Gesture.None;
				}else if(!isJump && isGrounded){
					isSlide = false;
					FairyControl.self.isFairyJump = true;
					isJump = true;
					modeCtrl.playJump();
					playerState = PlayerState.jump;
					SetSwimEffectActive(false);
					
					doingJumpTime = 0;//跳跃时长记秒
					
					if(hunterControl)hunterControl.AddHunterMode(HunterMode.Jump);
				
					if(MusicManager.self)MusicManager.self.PlayJump(!IsRoleQiang());
				}else if(doingJumpTime < 0.6f){
                    m_gestureId = Gesture.None;
				}
			}
			// Landing needs more than 0.5 seconds of jump time, so the grounded state at takeoff
			// does not end the jump. A swim landing plays its animation (not on the seal) and the
			// splash.
			if(controller.isGrounded && doingJumpTime > 0.5f){
				isGrounded = true;
				doingJumpTime = 0;
				if(isJump){
					isJump = false;
					if(isSwimming){
						if(!IsDriverSeal()){
							modeCtrl.PlaySwimJumpGround();
						}
						PlaySwimJumpEffect();
					}
				}
			}
			
			if(isJump){
				doingJumpTime += Time.deltaTime;
				// Vertical speed jumpSpeed - 0.5 * gravity * t. With the defaults 8 and 20 it
				// reaches 0 at t = 0.8 seconds.
				moveDirection.y = GetJumpSpeed() - 0.5f * GetGravity() * doingJumpTime;
				isGrounded = false;
			}else if(! controller.isGrounded){
				// In the air without a jump, gravity builds downward speed.
				moveDirection.y -= GetGravity() * Time.deltaTime;
			}else{
				// -10 on the ground keeps the controller pressed to slopes so it stays grounded.
				moveDirection.y = -10;
				isJump = false;
			}
			
		}

        /// <summary>
        /// Starts a slide on Down unless action is locked. A jump in progress is cancelled and
        /// remembered for the splash. The slide lasts as long as the slide animation, with a strong
        /// downward speed so a slide started in the air drops to the ground.
        /// </summary>
        void applyNormalSlide()
        {
			if(m_gestureId == Gesture.Down){
				if(isLockAction){
					m_gestureId = Gesture.None;
				}else if(!isSlide){
					isSlide = true;
					FairyControl.self.isFairySlide = true;
					isJumpBeforeSlide = isJump;
					if(isJump){
						isJump = false;
					}

					doingSlideTime = 0;
					m_gestureId = Gesture.None;
					
					modeCtrl.playSlide(0);

					if(hunterControl)hunterControl.AddHunterMode(HunterMode.Slide);
					
					SetSwimEffectActive(false);
				}else if(doingSlideTime < 0.6f){
					m_gestureId = Gesture.None;
				}
			}
			
			if(isSlide){
				doingSlideTime += Time.deltaTime;
				if(doingSlideTime > modeCtrl.ani[modeCtrl.GetSlideName()].length){
					isSlide = false;
				}
				// -100 - 0.5 * gravity * t pulls the player down hard during the whole slide.
				moveDirection.y =  - 100 - 0.5f * GetGravity() * doingSlideTime;
				if(controller.isGrounded){
					isGrounded = true;
					doingJumpTime = 0;
					// Landing from a jump that the slide cancelled plays the swim splash once.
					if(isJumpBeforeSlide){
						isJumpBeforeSlide = false;
						PlaySwimJumpEffect();
					}
				}	
			}
	}
	
	/// <summary>
	/// Lane input for spline roads: same left/right rules as applyNormalShift but without wall
	/// raycasts and with curPath clamped to -1..1. It then adds the whole offset to the spline
	/// position set this frame.
	/// </summary>
	void applyShift(){
		if(m_gestureId == Gesture.Left){
			if(! isLockShift){
				HunterMode mode = HunterMode.None;
				if (curPath >= 0 && curPath - 1 != dirtPath) {
					curPath -- ;
					if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
						modeCtrl.playJumpLeft();
						mode = HunterMode.Left;
					}
				} else {
					if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
						modeCtrl.playHitLeft();
						mode = HunterMode.HitLeft;
					}
				}
				if(curPath < -1)curPath = -1;
				m_gestureId = Gesture.None;
				if(hunterControl)hunterControl.AddHunterMode(mode);
			}

		}else if(m_gestureId == Gesture.Right){
			if(!isLockShift){
				m_gestureId = Gesture.None;
				HunterMode mode = HunterMode.None;
				if(curPath <= 0 && curPath + 1 != dirtPath){
					curPath ++;
					if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
						modeCtrl.playJumpRight();
						mode = HunterMode.Right;
					}
				}else{
					if(!isHighJump && !isJump && !isSlide && !modeCtrl.IsSwimAnimHold()){
						modeCtrl.playHitRight();
						mode = HunterMode.HitRight;
					}
				}
				if(curPath > 1)curPath = 1;	
				if(hunterControl)hunterControl.AddHunterMode(mode);
			}
			
		}
		// Uses shiftSpeed directly, so on splines the seal's shift speed is not used.
		curOffX = Mathf.Lerp(curOffX,curPath * MaxShift,Time.deltaTime * shiftSpeed);
		tr.position += tr.right * curOffX;
		fairyPos = tr.position;
	}
	
	/// <summary>
	/// Jump on spline roads: the role is lifted along up by offsetY * doingJumpTime on top of the
	/// spline position set this frame. offsetY = jumpSpeed - 0.3 * gravity * t ends the jump at 0;
	/// with the defaults that happens after 1.33 seconds, with a peak of about 2.67 at t = 0.67.
	/// </summary>
	void applyJump(){
		if(m_gestureId == Gesture.Up && !isJump){
			FairyControl.self.isFairyJump = true;
			isJump = true;
			modeCtrl.playJump();
			SetSwimEffectActive(false);
			doingJumpTime = 0;
			m_gestureId = Gesture.None;	
				
			if(hunterControl)hunterControl.AddHunterMode(HunterMode.Jump);
			if(MusicManager.self)MusicManager.self.PlayJump(!IsRoleQiang());
		}
		
		if(isJump){
			doingJumpTime += Time.deltaTime;
			float offsetY = jumpSpeed - 0.3f * gravity * doingJumpTime;
			if(offsetY <= 0){
				offsetY = 0;
				isJump = false;
				PlaySwimJumpEffect();
			}
			tr.position += tr.up.normalized * offsetY * doingJumpTime;
		}
	}
	
	/// <summary>
	/// Slide on spline roads, allowed only when not jumping. The role model's local height is
	/// lowered by 0.5 * gravity * t², never below 0, until the slide animation's length has passed.
	/// </summary>
	void applySlide(){
		if(m_gestureId == Gesture.Down && !isJump && !isSlide){
			FairyControl.self.isFairySlide = true;
			isSlide = true;
			isJumpBeforeSlide = isJump;
			if(isJump){
				isJump = false;
			}
			doingSlideTime = 0;
			modeCtrl.playSlide(0);
			m_gestureId = Gesture.None;
			SetSwimEffectActive(false);
			
			if(hunterControl)hunterControl.AddHunterMode(HunterMode.Slide);
		}
		
		if(isSlide){
			doingSlideTime += Time.deltaTime;
			if(doingSlideTime > modeCtrl.ani[modeCtrl.GetSlideName()].length){
				isSlide = false;
			}
			float miny = role.transform.localPosition.y - 0.5f * gravity * doingSlideTime * doingSlideTime;
			if(miny <= 0){
				miny = 0;
				if(isJumpBeforeSlide){
					isJumpBeforeSlide = false;
					PlaySwimJumpEffect();
				}
			}
			role.transform.localPosition = new Vector3(0,miny,0);
		}
	}
	
	/// <summary>
	/// Chooses the role animation each frame. Branches are checked in order and the first match
	/// wins; jumping and sliding leave the animation already playing.
	/// </summary>
	void applyAnimation(){
            if (Master.gameMode == GameMode.TigerRun && isTiger)
            {
				modeCtrl.PlayDriveTiger();       
            }
            else if (Master.gameMode == GameMode.Slow) {
				modeCtrl.playSlowWalk();
            }
		else if(Master.gameMode == GameMode.Acc){
			modeCtrl.ani.Play("Acc");
        }
        else if (Master.gameMode == GameMode.Titan)
        {//高狗
            modeCtrl.ani["Titan"].speed = 1;
            modeCtrl.ani.Play("Titan");
		}
		else if(Master.gameMode == GameMode.MonkeyJump){
			modeCtrl.PlayJumpInSky();
		}
		else if(Master.gameMode == GameMode.RopeFlap){

		}
		else if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad){
			// Flight animation plays except while the flyer is released or descending.
			if(flyState != FlyState.Dispatch && flyState != FlyState.Down)modeCtrl.playFly();
		}
		else if(!isHighJump && isJump){
			
		}else if(isSwimming && isSwimStart){
			// After the swim start animation finishes, the run animation takes over.
			if(!modeCtrl.IsSwimStartPlaying()){
				isSwimStart = false;
				modeCtrl.playRun();
			}
		}else if(isSwimExit){
			if(!modeCtrl.IsSwimExitPlaying()){
				isSwimExit = false;
			}
		}else if(isSlide){
			
		}else if(isHighJump){
			modeCtrl.playHighJump();
		}else if(isStartMonkeyJump){
			modeCtrl.ani["MonkeyHang"].speed = 2;
			modeCtrl.ani.Play("MonkeyHang");
		}
		else if(isSwimming && modeCtrl.IsSwimJumpGroundPlaying()){
		}else{
			modeCtrl.playRun();
		}
	}
	
	#endregion


        #region 道具模式开始
        /// <summary>
        /// Enters flight: stores the arc values, caps flyTime at maxFlyTime (a request of 40
        /// becomes 30), creates the flyer for the type or for the monkey king, hangs the role on
        /// the flyer's handle, hides the shadow and gives 1 second of invincibility.
        /// </summary>
        public void StartFly(float speed, float gravity, float time, int type = 1)
        {
            flyType = type;
            flyState = FlyState.Up;
            flySpeed = speed;
            flyGravity = gravity;
            flyTime = Mathf.Min(maxFlyTime, time);
            upTime = 0;
            isSlide = isJump = isHighJump = false;
            Master.gameMode = GameMode.Fly;
            if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsMonkeyKing())
                flyer = (GameObject)Instantiate(flyerPrefab2, Vector3.zero, Quaternion.identity);
            else if (type == 1)
                flyer = (GameObject)Instantiate(flyerPrefab, Vector3.zero, Quaternion.identity);
            else if (type == 3 || type == 2)
                flyer = (GameObject)Instantiate(flyerPrefab3, Vector3.zero, Quaternion.identity);
            flyer.transform.parent = tr;
            flyer.transform.localPosition = Vector3.zero;
            flyer.transform.localRotation = Quaternion.identity;
            if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsMonkeyKing())
            {
                role.transform.parent = flyer.transform.Find("yun_01");
                role.transform.localPosition = new Vector3(-11.85f, 0.42f, 5.33f);
            }
            else
            {
                // Type 1 flyers use the "bashou001" child, other types "bashou"; FindChildByName
                // searches the whole flyer hierarchy.
                if (type == 1) role.transform.parent = FindChildByName(flyer.transform, "bashou001");
                else role.transform.parent = FindChildByName(flyer.transform, "bashou");
                if ((type == 3 || type == 2) && IsRoleQiang())
                {
                    role.transform.localPosition = new Vector3(0, 0, 0.4f);
                }
                else
                {
                    role.transform.localPosition = Vector3.zero;
                    if (type == 1 && PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.GetRoleId() == 9)
                    {
                        role.transform.localPosition = new Vector3(0, -3, 0);
                    }
                }
            }
            shadow.SetActive(false);
            SetInvincible(1);
        }

        /// <summary>
        /// Old-road high jump: clears any earlier jump, stops the current animation, keeps the
        /// previous mode in preGameMode and switches to HighJump with the given speed and gravity.
        /// </summary>
        public void StartHighJump(float speed, float gravity)
        {
            EndHighJump();
            modeCtrl.ani.Stop();
            highJumpSpeed = speed;
            highJumpGravity = gravity;
            upTime = 0;
            isSlide = false;
            isJump = false;
            isHighJump = true;
            Master.preGameMode = Master.gameMode;
            Master.gameMode = GameMode.HighJump;
            modeCtrl.playHighJump();
        }

        /// <summary>
        /// Starts the rope mode from a grounded jump animation; ropeFlap.OnUpdate moves the player
        /// from then on.
        /// </summary>
        public void StartRopeJump()
        {
            isJump = false;
            isSlide = false;
            isGrounded = true;
            modeCtrl.ani.Stop();
            modeCtrl.playJump();
            Master.gameMode = GameMode.RopeFlap;
        }

        /// <summary>
        /// New-road bounce: puts the player at start, computes the vertical speed that meets
        /// target's height after the horizontal flight time, keeps the horizontal direction, and
        /// marks the jump so EndHighJump unlocks shift.
        /// </summary>
        public void StartHighJump(Vector3 start, Vector3 target, float speed, float gravity, CameraParameterRecorder recorder)
        {
            EndHighJump();
            modeCtrl.ani.Stop();
            tr.position = start;
            highJumpSpeed = GetBounceSpeedY(start, target, speed, gravity);
            bounceSpeed = speed;
            highJumpGravity = gravity;
            bounceTime = 0;
            bounceTarget = target;
            bounceDiretion = target - start;
            bounceDiretion = new Vector3(bounceDiretion.x, 0, bounceDiretion.z).normalized;
            isSlide = false;
            isJump = false;
            isHighJump = true;
            isNewRoadHighJump = true;
            Master.preGameMode = Master.gameMode;
            Master.gameMode = GameMode.HighJump;
            modeCtrl.playHighJump();
        }

        /// <summary>
        /// T = horizontal distance / speed, and vy = gravity * T / 2 + height difference / T, so vy
        /// * T - 0.5 * gravity * T² equals the height difference. Example: 20 units at speed 10
        /// give T = 2; gravity 10 and a rise of 5 give vy = 12.5. Speeds below 5 return 0 and leave
        /// bounceTotalTime unchanged.
        /// </summary>
        float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity)
        {
            if (speed >= 5)
            {
                bounceTotalTime = Vector3.Dot(target - start, (new Vector3(target.x, 0, target.z) - new Vector3(start.x, 0, start.z)).normalized) / speed;
                return gravity * bounceTotalTime * 0.5f + (target.y - start.y) / bounceTotalTime;
            }
            else return 0;
        }

        /// <summary>
        /// Monkey jump: stores forward and up speed and gravity, resets the timer and plays the
        /// high-jump animation; MonkeyJump then runs it.
        /// </summary>
        public void StartMonkeyJump(float fSpeed, float uSpeed, float gravity)
        {
            Master.gameMode = GameMode.MonkeyJump;
            monkeyJumpForwardSpeed = fSpeed;
            monkeyJumpUpSpeed = uSpeed;
            monkeyJumpGravity = gravity;
            modeCtrl.playHighJump();
            upTime = 0;
            isJump = false;
            if (MusicManager.self) MusicManager.self.PlayFly();
        }

        /// <summary>
        /// Acceleration for time seconds at speed * accSpeed; Acc or NewAcc end it and restore
        /// Normal.
        /// </summary>
        public void StartAcc(float speed, float time)
        {
            Master.gameMode = GameMode.Acc;
            FairyControl.self.isFairySlide = true;
            accSpeed = speed;
            accTime = time;
            upTime = 0;
            isJump = false;
            isGrounded = true;
            CameraFollow.self.SetCameraAttri(1.5f, 1);
        }

        /// <summary>
        /// Runs GrowUp as a named coroutine.
        /// </summary>
        public void StartTitan()
        {
            StartCoroutine("GrowUp");
        }

        /// <summary>
        /// Switches to Titan, sets the base speed field to 80, plays GrowUp, and moves the camera
        /// farther back only after that clip's length.
        /// </summary>
        IEnumerator GrowUp()
        {
            Master.gameMode = GameMode.Titan;
            speed = 80;
            ani.Play("GrowUp");
            yield return new WaitForSeconds(ani["GrowUp"].length);
            CameraFollow.self.SetDistance(90);
            CameraFollow.self.SetHeight(20);
        }
        #endregion


        #region 死亡与复活
        /// <summary>
        /// Kills the player unless already dead or invincible. It records the mode, releases any
        /// flyer, captures the camera pose, decides whether the hunter taunts, and starts
        /// PlayDieAnim.
        /// </summary>
        public void SetDead(DeadMode _deadMode = DeadMode.Normal)
        {
            if (Master.gameState != GameState.Dead && !invincible)
            {
                life = 0;
                Master.gameState = GameState.Dead;
                CameraFollow.self.ShowSmoothCameraShake(hurtCameraShakeID);
                deadMode = _deadMode;
                if (MusicManager.self) MusicManager.self.PauseBackMusic();
                if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.DisableAll();
                if (flyer != null)
                {
                    DispatchFlyer();
                    Destroy(flyer);
                    flyer = null;
                }
                if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsGuide() || GameUI.Is_Swim_Guide))
                    PriviVelManager.getInstance().mInf.GuideUIHide();
                deadCameraPos = CameraFollow.self.transform.position;
                deadCameraRot = CameraFollow.self.transform.rotation;
                SetSwimEffectActive(false);
                isHunterTaunt = false;
                // No taunt when the death will be undone at once or is a fall, river or world cup
                // death, or the role is not a bear role; the hunter is hidden instead.
                if (CanAutoResurrection() || deadMode == DeadMode.FallOff || IsRoleQiang() || deadMode == DeadMode.River || deadMode == DeadMode.WorldCup)
                {
                    if (hunterControl) hunterControl.gameObject.SetActive(false);
                }
                else
                {
                    if (hunterControl) isHunterTaunt = hunterControl.OnStartTaunt();
                }
                StartCoroutine("PlayDieAnim", deadMode);
                if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.AddDeadNum();
            }
        }

        public void HunterTauntFailed()
        {
            isHunterTaunt = false;
        }

        /// <summary>
        /// Waits one frame, plays the death sound and animation, then two seconds later tries
        /// auto-revives in a fixed order: guide above the fall line, rope auto-resurrect, the pet
        /// revive once, roles 6/7/8 once. Failing those, it waits for the taunt and shows the death
        /// UI.
        /// </summary>
        IEnumerator PlayDieAnim(DeadMode deadMode)
        {
            deadNum++;
            yield return 1;
            if (MusicManager.self) MusicManager.self.PlayDead(deadMode, !IsRoleQiang());
            modeCtrl.playDie(deadMode);
            yield return new WaitForSeconds(2);
            if (((PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide()) || GameUI.Is_Swim_Guide) && tr.position.y > mapStartPoint.y - 1200)
            {
                SurrectionPlayer();
                yield break;
            }
            if (Master.gameMode == GameMode.RopeFlap && ropeFlap.isAutoResurrect)
            {
                SurrectionPlayer();
                yield break;
            }
            if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsSurrection() && petReviveNum == 0)
            {
                SurrectionPlayer();
                petReviveNum++;
                yield break;
            }
            if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.GetRoleId() == 6 || PriviVelManager.getInstance().mInf.GetRoleId() == 7 || PriviVelManager.getInstance().mInf.GetRoleId() == 8) && roleReviveNum == 0)
            {
                SurrectionPlayer();
                roleReviveNum++;
                yield break;
            }
            float waitTime = 5;
            // Waits while the taunt runs, but no longer than about 5 seconds, counting deltaTime
            // per frame.
            while (isHunterTaunt)
            {
                waitTime -= Time.deltaTime;
                if (waitTime <= 0) break;
                yield return 1;
            }
            ShowDeadUI();
        }

        /// <summary>
        /// Same checks in the same order as PlayDieAnim, so callers can predict whether a death
        /// will be undone; the two must change together.
        /// </summary>
        public bool CanAutoResurrection()
        {
            if (((PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide()) || GameUI.Is_Swim_Guide) && tr.position.y > mapStartPoint.y - 1200)
            {
                return true;
            }
            else if (Master.gameMode == GameMode.RopeFlap && ropeFlap.isAutoResurrect)
            {
                return true;
            }
            else if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsSurrection() && petReviveNum == 0)
            {
                return true;
            }
            else if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.GetRoleId() == 6 || PriviVelManager.getInstance().mInf.GetRoleId() == 7 || PriviVelManager.getInstance().mInf.GetRoleId() == 8) && roleReviveNum == 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Reports survival success or opens the pre-death UI, chosen by isAutoSuss.
        /// </summary>
        public void ShowDeadUI()
        {
            if (isAutoSuss)
            {
                if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.OnSusuivalSuccuss();
            }
            else
            {
                if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.ShowPreDieUI(false);
            }
        }

        public void TripByObstacle()
        {
        }

        /// <summary>
        /// Brings the player back after a death: restores the camera, clears locks and jump state,
        /// refills life, resets the lane, and places the player on the road again. A fork callback
        /// wins, then the guide point, then a map start point. Mounts, flyers and the hunter are
        /// then removed and play resumes.
        /// </summary>
        public void SurrectionPlayer()
        {
            if (PriviVelManager.getInstance().mInf != null)
            {
                PriviVelManager.getInstance().mInf.SetGameDistances();
                PriviVelManager.getInstance().mInf.AddSusuivalCount();
            }
            CameraFollow.self.transform.position = deadCameraPos;
            CameraFollow.self.transform.rotation = deadCameraRot;
            // The obstacle-clearing callback runs only once and then is cleared.
            if (resurrectClearObstcleEvent != null)
            {
                resurrectClearObstcleEvent(10);
                resurrectClearObstcleEvent = null;
            }
            UnlockShift();
            UnLockAction();
            UnDeletePath();
            if (isHighJump)
            {
                EndHighJump();
            }
            isJump = false;
            isSlide = false;
            isGrounded = true;
            doingJumpTime = 0;
            doingSlideTime = 0;
            // Outside rope and boss modes the game pauses and goes back to Normal, with the mode
            // saved in preGameMode so the Boss check below sees it.
            if (Master.gameMode != GameMode.RopeFlap && Master.gameMode != GameMode.Boss)
            {
                Master.gameState = GameState.Pause;
                Master.preGameMode = Master.gameMode;
                Master.gameMode = GameMode.Normal;
            }
            if (PriviVelManager.getInstance().mInf != null) life = PriviVelManager.getInstance().mInf.GetCurLife();
            else life = AssetManager.self.life;
            if (!MapManager.Instance.IsWorldCupMode)
            {
                curPath = 0;
                curOffX = 0;
            }
            // On old roads the state goes back to 旧版道路普通模式 with no spline.
            if (characterState != CharacterState.新版道路普通模式 && characterState != CharacterState.新版道路引导线模式)
            {
                SetSplineController(false, null);
            }
            m_gestureId = Gesture.None;
            if (forkDeadEvent != null)
            {
                forkDeadEvent();
                forkDeadEvent = null;
            }
            else if (!MapManager.Instance.IsWorldCupMode)
            {
                if ((PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide()) || GameUI.Is_Swim_Guide)
                {
                    curPath = surrectionPath;
                    tr.position = surrectionPoint;
                }
                else if (Master.preGameMode != GameMode.Boss)
                {
                    MapNode curNode = MapManager.Instance.curMap.GetComponent<MapNode>();
                    if (curNode != null)
                    {
                        // Rope resurrection is left to ropeFlap and returns early, skipping the
                        // mount, flyer and camera cleanup below.
                        if (Master.gameMode == GameMode.RopeFlap)
                        {
                            ropeFlap.OnResurrection();
                            if (PriviVelManager.getInstance().mInf != null)
                            {
                                PriviVelManager.getInstance().mInf.ResumeGame();
                            }
                            return;
                        }
                        if (isSwimming)
                        {
                            // A swimmer is moved 200 units back and 5 up instead of going to a
                            // start point.
                            tr.position += -tr.forward * 200 + tr.up * 5;
                        }
                        else
                        {
                            Transform startPoint;
                            if (isRecycleRoad)
                            {
                                startPoint = curNode.GetComponentInChildren<SplineStart>().transform;
                                curNode.GetComponent<BuildGroup>().Reset();
                            }
                            else
                            {
                                // Uses the next map's start: its SplineStart when the start
                                // carries a RecycleRoadTrigger, otherwise its StartPoint; a next
                                // map without MapNode falls back to Ground.StartPoint.
                                MapNode nextNode = MapManager.Instance.nextMap.GetComponent<MapNode>();
                                if (nextNode != null)
                                {
                                    if (nextNode.StartPoint.GetComponent<RecycleRoadTrigger>())
                                    {
                                        startPoint = nextNode.GetComponentInChildren<SplineStart>().transform;
                                    }
                                    else
                                    {
                                        startPoint = nextNode.StartPoint;
                                    }
                                }
                                else
                                {
                                    startPoint = MapManager.Instance.nextMap.GetComponent<Ground>().StartPoint;
                                }
                            }
                            tr.rotation = startPoint.rotation;
                            // Placed 5 units above the start point. mapStartPoint moves with it,
                            // so lateral offsets and the fall line are measured from the new
                            // start.
                            tr.position = startPoint.position + tr.up * 5;
                            mapStartPoint = startPoint.position;
                        }
                    }
                }
                else
                {
                    MapManager.Instance.themeMapCount -= 3;
                }
            }
            if (tigerDrive)
            {
                role.transform.parent = tr;
                role.transform.localPosition = Vector3.zero;
                role.transform.localRotation = Quaternion.identity;
                Destroy(tigerDrive);
                tigerDrive = null;
            }
            if (flyer != null)
            {
                Destroy(flyer);
                flyer = null;
            }
            if (hunterControl) hunterControl.gameObject.SetActive(false);
            MapManager.Instance.destroyFuliRoad();
            modeCtrl.playNormalRun();
            if (PriviVelManager.getInstance().mInf != null)
            {
                // Invincibility for 3 seconds outside the guides, then play resumes.
                if (!PriviVelManager.getInstance().mInf.IsGuide() && !GameUI.Is_Swim_Guide) self.SetInvincible(3);
                PriviVelManager.getInstance().mInf.ResumeGame();
            }
            if (!GameUI.Is_Swim_Guide && !IsSwimming)
            {
                CameraFollow.self.Init();
                CameraFollow.self.SetCameraAttri(1, 1);
            }
        }
        #endregion


        #region MODE Change 
        /// <summary>
        /// 模式改变
        /// </summary>
        /// <param name="_isSpline">是否是引导线</param>
        /// <param name="_splineControl"></param>
        public void SetSplineController(bool _isSpline, SplineController _splineControl = null)
        {
			// Chooses the old-road spline or normal state. Changing state rewinds splineTime; when
			// flying, the current height above the spline's first point is kept as the flight
			// offset.
			characterState = _isSpline? CharacterState.旧版道路引导线模式:CharacterState.旧版道路普通模式;
			splineCtrl = _splineControl;
            if (splineCtrl != null)
            {
				splineCtrl.Setup(false);
                if (Master.gameMode == GameMode.Fly)
                {//切换到飞行模式的花
					splineFlyOffY = tr.position.y - _splineControl.GetComponent<SplineController>().GetPointAtTime(0).y;
                }
            }
			splineTime = 0;
		}
		
		
		/// <summary>
		/// New-road normal: roadRot starts from the current rotation so smoothing begins where the
		/// player faces. Spline: the spline is reset and NewSplineRun runs once at once, so the
		/// player snaps onto it this frame.
		/// </summary>
		public void OnCharacterStateChange(CharacterState characterState)//改变道路
		{
			this.characterState = characterState;
			if(characterState == CharacterState.新版道路普通模式){
				roadRot = transform.rotation;
				groundTrackInfo = MapManager.Instance.GetMoveDirection(transform.position,true);
			}else{
				MapManager.Instance.spline.Init();
				curSplineDis = 0;
				NewSplineRun();//player的移动公式
			}
		}
		
		/// <summary>
        /// 微调清理障碍时玩家位置
		/// </summary>
		/// <param name="pos"></param>
		public void AdjustPlayerPos(Vector3 pos){
			// Only x changes: new start plus the lane offset along right. Example: pos.x 100,
			// curPath 1 and right (1,0,0) give x 101.
			mapStartPoint = pos;	//记录新的地图起始坐标
			tr.position = new Vector3((pos + MaxShift * curPath * Vector3.Normalize(tr.right)).x,tr.position.y,tr.position.z);
			
		}

        /// <summary>
        /// 设置手势
        /// OnTap,OnDoubleTap...called
        /// </summary>
        /// <param name="_gesture"></param>
        public void SetGestureId(Gesture _gesture)
        {
            // Up and Down are ignored during a held swim animation, and Down in world cup
            // dribbling. Otherwise the gesture replaces whatever was pending.
            if (modeCtrl.IsSwimAnimHold() 
            && (_gesture == Gesture.Up || _gesture == Gesture.Down))return;
            if (MapManager.Instance.IsWorldCupDribbleMode() && _gesture == Gesture.Down) return;
            m_gestureId = _gesture;
        }
        public Gesture GetGestureId()
        {
            return m_gestureId;
        }



        #region 横向 跳跃 滑行 操作

        public void MoveLeft(){
			SetGestureId(Gesture.Left);
		}
		
		public void MoveRight(){
			SetGestureId(Gesture.Right);
		}

        /// <summary>
        /// Forces a lane and locks shifting; only curPath changes here, curOffX does not.
        /// </summary>
        public void LockShiftPath(int path = 0)
        {
            curPath = path;
            isLockShift = true;
            if (hunterControl) hunterControl.AddHunterMode(HunterMode.None); 
        }

        /// <summary>
        /// 锁定玩家偏移
        /// </summary>
        public void LockShift()
        {
            isLockShift = true;
        }

        /// <summary>
        /// 当前玩家是否锁定偏移
        /// </summary>
        /// <returns></returns>
        public bool IsLockShift()
        {
            return isLockShift;
        }

        /// <summary>
        /// 锁定玩家跳跃和下滑
        /// </summary>
        public void LockAction()
        {
            isLockAction = true;
        }

        /// <summary>
        /// 玩家解除跳跃和下滑的锁定
        /// </summary>
        public void UnLockAction()
        {
            isLockAction = false;
        }

        /// <summary>
        /// 禁掉一个偏移路径
        /// </summary>
        /// <param name="path">禁掉的路径</param>
        public void DeletePath(int path)
        {
            // Example: DeletePath(1) with curPath 0 blocks moving right, because curPath + 1
            // equals 1.
            dirtPath = path;
        }

        /// <summary>
        /// 重设可选 可偏移路径
        /// </summary>
        public void UnDeletePath()
        {
            dirtPath = -2;
        }

        /// <summary>
        /// 解锁玩家偏移方法
        /// </summary>
        public void UnlockShift()
        {
            isLockShift = false;
        }
        #endregion

        #region 随机道具

        /// <summary>
        /// Number of times each obstacle id was avoided; values are boxed ints, and a missing id
        /// reads as 0.
        /// </summary>
        Hashtable avoidObstacles;
		
		public void AvoidObstacles(int id){
			if(avoidObstacles.ContainsKey(id))avoidObstacles[id] = (int)avoidObstacles[id] + 1;
			else avoidObstacles.Add(id,1);
		}
		
		public int GetAvoidObstacle(int id)
        {
			if(avoidObstacles.ContainsKey(id))return (int)avoidObstacles[id];
			else return 0;
		}

		Hashtable reachItems;
		
		//记录已得道具的数量
		public void ReachItems(int id){
			// The first record of an id stores 6 and later ones add 1, so three calls give 6, 7
			// and 8.
			if(reachItems.ContainsKey(id))reachItems[id] = (int)reachItems[id] + 1;
			else reachItems.Add(id,6);
		}
		
		public int GetReachItem(int id){
			if(reachItems.ContainsKey(id))return (int)reachItems[id];
			else return 0;
		}

		public void KickObject(){
            // No kick animation during acceleration.
            if (Master.gameMode == GameMode.Acc) return;
			modeCtrl.PlayKick();
		}
		
		public void createAwardSpard(){
			// In flight the spark appears 10 ahead and 4.8 up, on foot 1 ahead and 5.8 up. A
			// pooled spark is reused before a new one is created, and it is parented to the
			// player.
			if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.CruiseRoad){
				tempPosition = tr.position + tr.forward * 10 + tr.up * 4.8f;
			}else{
				tempPosition = tr.position + tr.forward * 1 + tr.up * 5.8f;
			}
			tempSpark = null;
			if(hideSparkList.Count > 0){
				tempSpark = hideSparkList[0];
				hideSparkList.RemoveAt(0);
			}else{
				tempSpark = (GameObject)Instantiate(awardSpark,tempPosition,Quaternion.identity);
			}
			tempSpark.transform.position = tempPosition;
			tempSpark.transform.parent = tr;
			tempSpark.transform.localRotation = Quaternion.identity;
			tempSpark.SetActive(true);
		}
		
		/// <summary>
		/// Returns a spark to the pool; createAwardSpard sets its position, parent and active state
		/// again when it is reused.
		/// </summary>
		public void ReleaseAwardSpard(GameObject spark){
			hideSparkList.Add(spark);
		}
		

        public void StartMagnet()
        {
            if (PriviVelManager.getInstance().mInf != null)
                PriviVelManager.getInstance().mInf.StartMagnet();
        } 

        public void StopMagnet() {
            if (magnetObject)
                Destroy(magnetObject);
        }
		
        #endregion
        #endregion


#region 额外功能方法
/// <summary>
/// 进入BOSS战之前初始化数值
/// </summary>
/// <param name="type"></param>
public void StartBoss(int type)
{
    // Ignored if a boss fight is already running. Flight ends first so the role is back on the
    // player before Boss mode starts.
    if (Master.gameMode == GameMode.Boss)
        return;
    if (Master.gameMode == GameMode.Fly)
    {
        EndFly();
    }
    Master.gameMode = GameMode.Boss;        //因为BOSS战不是地图内置，所以这里暂时手动设置为Boss模式，但没有碰撞来检测玩家伤害问题
    BossManager.self.StartBoss((BossState)type);

}
/// <summary>
/// Breadth-first search of the hierarchy, root included. It returns the shallowest match, or null
/// when none is found.
/// </summary>
static public Transform FindChildByName(Transform root, string name)
{
    List<Transform> list = new List<Transform>();
    list.Add(root);
    while (list.Count > 0)
    {
        Transform obj = list[0];
        list.RemoveAt(0);
        if (obj.name == name) return obj;
        if (obj.childCount > 0)
        {
            for (int i = 0; i < obj.childCount; i++)
            {
                list.Add(obj.GetChild(i));
            }
        }
    }
    return null;
}

    /// <summary>
    /// 玩家移动是产生的星星状粒子
    /// </summary>
    public void CreatMushSpark()
    {
        // Spawns the spark 5.8 units above the player and parents it so it moves with the player.
        if (mushSpark != null)
        {
            GameObject obj = (GameObject)Instantiate(mushSpark, tr.position + tr.up * 5.8f, Quaternion.identity);
            obj.transform.parent = tr;
        }
    }

    public bool IsRoleQiang() {
        // In game the answer comes from RoleManager (not a bear role); otherwise from
        // AssetManager's role id.
        if (GameHelper.isGame)
        {
            return !RoleManager.instance.isBear(PriviVelManager.getInstance().mInf.GetRoleId());
        }
        else return AssetManager.self.roleId == 6 || AssetManager.self.roleId == 9;
    }
#endregion
#region 极速追魔 骑乘动物
public void StartTigerDrive(bool isTiger)
    {
        // Ignored if already riding. The tiger carries the role on its head bone; the seal prefab
        // depends on the role type and the role stays on the player.
        if (Master.gameMode == GameMode.TigerRun)
            return;
        this.isTiger = isTiger;
		isHighJump = isJump = isSlide = false;
		Master.gameMode = GameMode.TigerRun;
		FairyControl.self.isDrivingTiger = true;
		if(isTiger){
			tigerDrive = (GameObject)Instantiate(TigerPrefab,Vector3.zero,Quaternion.identity);
			tigerDrive.transform.parent = tr;
			tigerDrive.transform.localPosition = Vector3.zero;
			tigerDrive.transform.localRotation = Quaternion.identity;
			role.transform.parent = FindChildByName(tigerDrive.transform,"Bip001 Head");
			role.transform.localPosition = Vector3.zero;
            MusicManager.PlayOneShotUI("driveTiger", false, 0);
		}else{
			modeCtrl.StopAllCoroutines();
			if(IsRoleQiang()){
				tigerDrive = (GameObject)Instantiate(sealQiangPrefab,Vector3.zero,Quaternion.identity);	
			}else{
				tigerDrive = (GameObject)Instantiate(sealPrefab,Vector3.zero,Quaternion.identity);	
			}
			tigerDrive.transform.parent = tr;
			tigerDrive.transform.localPosition = Vector3.zero;
			tigerDrive.transform.localRotation = Quaternion.identity;			
            MusicManager.PlayOneShotUI("sealShout", false, 0);
			}
		tigerAni = tigerDrive.GetComponentInChildren<Animation>();
		shadow.SetActive(false);
	}
	
	/// <summary>
	/// Dismounts: back to Normal, role under the player again, mount destroyed, animation and
	/// camera reset, shadow restored unless quality is low.
	/// </summary>
	public void EndDriverTiger()
    {
		Master.gameMode = GameMode.Normal;
		FairyControl.self.isDrivingTiger = false;
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
		
		if(tigerDrive){
			Destroy(tigerDrive);
			tigerDrive = null;
		}
		
		ModelControl.self.EndDriveTiger();
		CameraFollow.self.SetCameraAttri(1, 1);
		isSlide = isJump = false;
		isGrounded = true;
		if(!QualityManager.isLow)shadow.SetActive(true);
	}
	
	public void PlayTigerAnim(string name)
    {
		// These mount-animation helpers act only while riding the seal.
		if(IsDriverSeal()){
			tigerAni.Play(name);
		}
	}
	
	public void StopTigerAnim(){
		if(IsDriverSeal()){
			tigerAni.Stop();
		}
	}
	
	
	public void CrossTigerAnim(string name)
    {
		if(IsDriverSeal()){
			// Rewinds before the crossfade so the clip starts from the beginning.
			tigerAni[name].time = 0;
			tigerAni.CrossFade(name);
		}
	}
	
	public void PlayQueuedTigerAnim(string name,string queuedName)
    {
		if(IsDriverSeal()){
			// Plays name from its start and queues queuedName after it.
			tigerAni[name].time = 0;
			tigerAni.Play(name);
			tigerAni.PlayQueued(queuedName);
		}
	}
	
	public bool IsDriverSeal()
    {
		return (Master.gameMode == GameMode.TigerRun && !isTiger);
	}
	
	#endregion

	void OnCollisionEnter(Collision collision)
    {

	}

    #region 碰撞检测
    /// <summary>
    /// Controller hits, ignored while flying or dead, are sorted by tag into fall, obstacle, bomb,
    /// river, trap, burrow and high-jump handling.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (Master.gameMode == GameMode.Fly) return;
        if (Master.gameState == GameState.Dead) return;
        if (hit.gameObject.CompareTag("Dead"))
        {
            if (hit.gameObject.name.Equals("DeadFall"))
            {
                // Invincibility is cleared first because SetDead ignores an invincible player;
                // without this a blinking player would survive the fall.
                StopPlayerBlink();
                SetDead(DeadMode.FallOff);
            }
        }
        else if (hit.gameObject.CompareTag("Dead_zhuangtou"))
        {
            if (Master.gameMode == GameMode.RopeFlap && !ropeFlap.isRopeFlap)
            {
                ropeFlap.OnFinished();
            }
            // A mount knocks obstacles away: a clone with KickFlyaway replaces the hidden
            // original. The collider is off while cloning, so the clone is made with it disabled;
            // the original's collider is switched back on before it is hidden.
            if (Master.gameMode == GameMode.TigerRun)
            {
                // When the parent is a MapNode the hit object is the obstacle itself, otherwise
                // its parent is.
                if (hit.gameObject.transform.parent.GetComponent<MapNode>() != null)
                {
                    hit.collider.enabled = false;
                    GameObject kicked = (GameObject)Instantiate(hit.gameObject);
                    kicked.transform.parent = hit.transform.parent;
                    kicked.transform.position = hit.transform.position;
                    kicked.transform.localEulerAngles = hit.transform.localEulerAngles;
                    kicked.transform.localScale = hit.transform.localScale;
                    kicked.AddComponent<KickFlyaway>();
                    hit.gameObject.SetActive(false);
                    hit.collider.enabled = true;
                }
                else
                {
                    hit.collider.enabled = false;
                    GameObject kicked = (GameObject)Instantiate(hit.transform.parent.gameObject);
                    kicked.transform.parent = hit.transform.parent.parent;
                    kicked.transform.position = hit.transform.parent.position;
                    kicked.transform.localEulerAngles = hit.transform.parent.localEulerAngles;
                    kicked.transform.localScale = hit.transform.parent.localScale;
                    kicked.AddComponent<KickFlyaway>();
                    hit.gameObject.transform.parent.gameObject.SetActive(false);
                    hit.collider.enabled = true;
                }
            }
            else if (!self.invincible)
            {
                // A helmet absorbs the hit: it is used up, smoke plays, and the obstacle root is
                // found and recorded in its MapNode's obstacleList before being hidden.
                if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
                {
                    frameProtect = true;
                    PriviVelManager.getInstance().mInf.DestroyHelmet();
                    CreateCollisionSmoke();
                    GameObject obstacle = null;
                    if (hit.gameObject.transform.parent.GetComponent<MapNode>() != null)
                    {
                        obstacle = hit.gameObject;
                    }
                    else if (hit.gameObject.name.Equals("Tiger") || hit.gameObject.name.Equals("TigerRun"))
                    {
                        obstacle = hit.gameObject;
                    }
                    else if (hit.gameObject.name.Equals("sdaf1a23s1"))
                    {
                        obstacle = hit.gameObject.transform.parent.parent.parent.gameObject;
                    }
                    else
                    {
                        obstacle = hit.gameObject.transform.parent.gameObject;
                    }
                    MapNode node = obstacle.GetComponentInParent<MapNode>();
                    if (node)
                    {
                        node.obstacleList.Add(obstacle);
                    }
                    obstacle.SetActive(false);
                }
                else if (!frameProtect)
                {
                    if (life > 1)
                    {
                        DoHurt();
                    }
                    else
                    {
                        SetDead(DeadMode.Normal);
                    }
                }
            }
        }
        else if (hit.gameObject.CompareTag("Dead_bomb"))
        {
            // Bombs: a helmet destroys the bomb. A survivable hit gets 2 seconds of invincibility,
            // because SetInvincible(2) overwrites the 1 second from DoHurt. A lethal hit spawns
            // the explosion 5 units up and removes the bomb.
            if (self.invincible) return;
            if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
            {
                frameProtect = true;
                PriviVelManager.getInstance().mInf.DestroyHelmet();
                CreateCollisionSmoke();
                Destroy(hit.gameObject);
            }
            else if (!frameProtect)
            {
                if (life > 1)
                {
                    DoHurt();
                    SetInvincible(2);
                }
                else
                {
                    Instantiate(bombSpark, hit.gameObject.transform.position + hit.gameObject.transform.up * 5, Quaternion.identity);
                    SetDead(DeadMode.Normal);
                    Destroy(hit.gameObject);
                }
            }
        }
        else if (hit.gameObject.CompareTag("Dead_river"))
        {
            // Water kills at once through SetDead, which still does nothing while invincible.
            SetDead(DeadMode.River);
        }
        else if (hit.gameObject.CompareTag("Dead_jiazi"))
        {
            if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
            {
                frameProtect = true;
                PriviVelManager.getInstance().mInf.DestroyHelmet();
                CreateCollisionSmoke();
                MapNode node = hit.gameObject.GetComponentInParent<MapNode>();
                if (node)
                {
                    node.obstacleList.Add(hit.gameObject);
                }
                hit.gameObject.SetActive(false);
            }
            else if (!frameProtect && !invincible)
            {
                if (life > 1)
                {
                    DoHurt();
                }
                else
                {
                    // The trap plays its "Active" clip only if it has one.
                    if (hit.gameObject.GetComponentInChildren<Animation>()["Active"] != null)
                        hit.gameObject.GetComponentInChildren<Animation>().Play("Active");
                    SetDead(DeadMode.Jiazi);
                }
            }
        }
        else if (hit.gameObject.CompareTag("Dead_dishu"))
        {
            if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
            {
                frameProtect = true;
                PriviVelManager.getInstance().mInf.DestroyHelmet();
                CreateCollisionSmoke();
                MapNode node = hit.gameObject.GetComponentInParent<MapNode>();
                if (node)
                {
                    node.obstacleList.Add(hit.gameObject);
                }
                hit.gameObject.SetActive(false);
            }
            else if (!frameProtect && !invincible && !isJump)
            {
                if (life > 1)
                {
                    DoHurt();
                }
                else SetDead(DeadMode.Dishu);
            }
        }
        else if (hit.gameObject.CompareTag("HighJump"))
        {
            // High-jump pads start their own action.
            hit.gameObject.GetComponent<HighJumpItem>().DoAction();
        }
    }

    /// <summary>
    /// Stores the callback first. DoHurt calls and clears it on a survivable hit; after a death it
    /// stays set and SurrectionPlayer uses it to place the player.
    /// </summary>
    public void ForkHurt(System.Action forkDeadEvent)
    {
        this.forkDeadEvent = forkDeadEvent;
        if (life > 1)
        {
            DoHurt();
        }
        else
        {
            SetDead(DeadMode.Normal);
        }
    }

    /// <summary>
    /// Trigger hits. Low obstacles hurt unless the player slides or is invincible, and Titan mode
    /// pushes them away. Obstacle components apply their effect when the needed action was not
    /// done, and play their trigger effect when it was.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dead_xiahua"))
        {
            if (Master.gameMode == GameMode.Titan)
            {
                // Titan adds a Rigidbody to the obstacle's parent and pushes it with 30 times the
                // player's velocity.
                Rigidbody body = other.transform.parent.gameObject.AddComponent<Rigidbody>();
                body.AddForce(controller.velocity * 30);
            }
            else if (!isSlide && !invincible)
            {
                if (life > 1)
                {
                    DoHurt();
                }
                else SetDead(DeadMode.Normal);
            }
        }
        else if (other.CompareTag("Obstacle") || other.CompareTag("Obstacle_Interective"))
        {
            ObstacleComponent obstacle = other.GetComponentInParent<ObstacleComponent>();
            if (obstacle != null && !obstacle.CheckHitFly())
            {
                if (!GameUI.Is_Swim_Guide)
                {
                    // The same collider within the 2-second cooldown is ignored, except in the
                    // swim guide.
                    if (lastObstacle != null && lastObstacle == other.gameObject && sameColliderCD > 0) return;
                }
                sameColliderCD = 2;
                lastObstacle = other.gameObject;
                // GetObstacle runs when the needed move is missing: a slide-type obstacle while
                // not sliding, a jump-type one while not jumping, or any 普通 obstacle.
                if ((obstacle.triggerType == TriggerType.下滑 && !isSlide) || (obstacle.triggerType == TriggerType.上跳 && !isJump) || obstacle.triggerType == TriggerType.普通)
                {
                    obstacle.GetObstacle(this);
                    // For the 生成物体 result the obstacle is hidden after its effect.
                    if (obstacle.triggerResult == TriggerResult.生成物体) obstacle.gameObject.SetActive(false);
                }
                if (obstacle.triggerEffectType != TriggerEffectType.无)
                {
                    if (obstacle.triggerEffectRangeType == TriggerEffectRangeType.仅自身)
                    {
                        if ((obstacle.triggerType == TriggerType.下滑 && isSlide) || (obstacle.triggerType == TriggerType.上跳 && isJump) || obstacle.triggerType == TriggerType.普通)
                        {
                            obstacle.ShowTriggerEffect();
                        }
                    }
                    else
                    {
                        // Area effects check every collider on the Obstacle layer within range;
                        // each nearby obstacle decides by its own trigger type and the player's
                        // current action.
                        Collider[] colliders = Physics.OverlapSphere(obstacle.obstacleTrans.position, obstacle.triggerEffectRange, 1 << LayerMask.NameToLayer("Obstacle"));
                        for (int i = 0; i < colliders.Length; i++)
                        {
                            ObstacleComponent near = colliders[i].GetComponentInParent<ObstacleComponent>();
                            if (near != null)
                            {
                                if ((near.triggerType == TriggerType.下滑 && isSlide) || (near.triggerType == TriggerType.上跳 && isJump) || near.triggerType == TriggerType.普通)
                                {
                                    near.ShowTriggerEffect();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Damage from an obstacle. Mounts knock it away; type 0 hides it (outside the swim guide) even
    /// when invincible. Then, in order: helmet, world cup scene death, world cup tutorial reset,
    /// death when life ≤ 1 or type is 2, otherwise hurt.
    /// </summary>
    public void OnGetObstacle(ObstacleComponent obstacle, int type)
    {
        if (Master.gameMode == GameMode.TigerRun)
        {
            obstacle.OnHitFly(tr.forward, tr.up);
        }
        else
        {
            if (type == 0 && !GameUI.Is_Swim_Guide)
            {
                obstacle.gameObject.SetActive(false);
            }
            if (self.invincible)
            {
                return;
            }
            if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
            {
                PriviVelManager.getInstance().mInf.DestroyHelmet();
                CreateCollisionSmoke();
                // A helmet gives 1.5 seconds of invincibility after it breaks.
                SetInvincible(1.5f);
            }
            else if (MapManager.Instance.isWorldCupScene)
            {
                isWorldCupDie = true;
                Master.gameState = GameState.Dead;
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.GuideUIHide();
                }
                AssetManager.self.worldCupRoad.GetComponent<ShootPenalty>().SetGameOver();
                modeCtrl.ani.Play("DieHithead");
            }
            else if (MapManager.Instance.IsWorldCupMode && MapManager.Instance.isWorldCupTutorial)
            {
                Master.gameState = GameState.Dead;
                // In game the tutorial resets behind a white screen; otherwise it resets right
                // away.
                if (GameHelper.isGame)
                {
                    if (PriviVelManager.getInstance().mInf != null)
                    {
                        PriviVelManager.getInstance().mInf.GuideUIHide();
                    }
                    WhiteScreenUI.Show(new CallBack_Void(MapManager.Instance.ResetWorldCupScene), null);
                }
                else
                {
                    MapManager.Instance.ResetWorldCupScene();
                }
            }
            else if (life <= 1 || type == 2)
            {
                if (MapManager.Instance.IsWorldCupMode)
                {
                    SetDead(DeadMode.WorldCup);
                }
                else
                {
                    SetDead(DeadMode.Normal);
                }
            }
            else
            {
                DoHurt();
            }
        }
    }

    /// <summary>
    /// Takes one life and lets bear roles start the hunter chase, with camera shake, 1 second of
    /// invincibility and the interface notified. A pending fork callback runs once.
    /// </summary>
    void DoHurt()
    {
        if (MusicManager.self) MusicManager.self.PlayerRoleHurt(!IsRoleQiang());
        life -= 1;
        if (!IsRoleQiang())
        {
            if (hunterControl) hunterControl.OnStartFollow();
        }
        CameraFollow.self.ShowSmoothCameraShake(hurtCameraShakeID);
        SetInvincible(1);
        if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.OnHurt();
        if (forkDeadEvent != null)
        {
            forkDeadEvent();
            forkDeadEvent = null;
        }
    }
    #endregion

    /// <summary>
    /// 创建护盾抵挡障碍后显示的爆炸特效
    /// </summary>
	public void CreateCollisionSmoke()
    {
		// The smoke is parented to the main camera at smokePos, so it stays fixed in view.
		GameObject obj = (GameObject)Instantiate(CollisionSmoke);
		obj.transform.parent = Camera.main.transform;
        obj.transform.localPosition = smokePos;//距离摄影机的高度位置
		obj.transform.localRotation = Quaternion.identity;
	}
	#region get set
    /// <summary>
    /// 玩家生命数
    /// </summary>
    public int life {
			// life is stored as value + randomCode and read back as stored - randomCode. Example:
			// randomCode -42 and life 2 store -40, and reading gives -40 - (-42) = 2.
			get{
				return _life - randomCode;
			}
			set{
				_life = value + randomCode;
			}
    }

    /// <summary>
    /// 玩家获得亲的币
    /// </summary>
	public int PlayCoin { 
			// Coins use the same offset; PlayCoin += n reads and writes through both accessors, so
			// the offset is kept.
			get{
				return coin - randomCode;
			}
			set{
				coin = value + randomCode;
			}
	 }
    
    /// <summary>
    /// 玩家获得的分数
    /// </summary>
    public float Score { 
			// Score, a float, is stored with the same integer offset.
			get{
				return score - randomCode;
			}
			set{
				score = value  + randomCode;
			}
	 }
    
    /// <summary>
    /// 玩家跑动总时间
    /// </summary>
    public float RunTime { 
			// Run time is stored with the offset too; calcMotion adds to it through the property.
			get{
				return runTime - randomCode;
			}
			set {
				runTime = value  + randomCode;
			}
	}
    
    /// <summary>
    /// 玩家跑动的距离
    /// </summary>
    public float Distance { 
			// Distance uses the same offset.
			get{
				return distance - randomCode;
			}
			set{
				distance = value + randomCode;
			}
	}
    
    /// <summary>
    /// 玩家获得的红包
    /// </summary>
    public int RedEnvelope {
			  // Red envelope count uses the same offset.
			  get {
				return redEnvelopeCount - randomCode;
			  }
			  set {
				redEnvelopeCount = value + randomCode;
			  }
	}
	

    public void AddRedEnvelope(int _value)
    {
        RedEnvelope += _value;
    }

	

    public void AddCoin(int _value)
    {
        PlayCoin += _value;
    }

	/// <summary>
	/// Adds to the score and publishes the new total to DynamicData.
	/// </summary>
	public void AddScore(int _value){
		Score += _value;
		DynamicData.RunScore = Score;
	}

	#endregion



#region 离线模型玩家被侧死亡的方法
    #region 获取移动方向
    /// <summary>
    /// Classifies the world velocity by the first axis above half the base speed, checking z before
    /// x; if none passes, moveDir keeps its old value. Example: speed 6 and velocity (4,0,2) give
    /// PositiveX. It returns the current position.
    /// </summary>
    public Vector3 GetTargetPos() {
		if(moveDirectionWorld.z > speed / 2){
			moveDir = MoveDirection.PositiveZ;
		}else if(moveDirectionWorld.z < -speed / 2){
			moveDir = MoveDirection.NegativeZ;
		}else if(moveDirectionWorld.x > speed / 2){
			moveDir = MoveDirection.PositiveX;
		}else if(moveDirectionWorld.x < -speed / 2){
			moveDir = MoveDirection.NegativeX;
		}
		return transform.position;
	}
#endregion

		/// <summary>
		/// 玩家偏移时 通知精灵 跟随
		/// </summary>
    void onPlayerShift(){
			// Tells the fairy about a lane shift when a fairy exists.
			if(FairyControl.self != null)
			FairyControl.self.onPlayerShift();
	}
    #endregion

    #region 生成游泳特效
    /// <summary>
    /// Replaces the swim effects: swimID 0 picks the first body prefab, any other value the second.
    /// Both objects copy the prefab's local transform and start inactive until SetSwimEffectActive
    /// or PlaySwimJumpEffect shows them.
    /// </summary>
    void CreateSwimEffect(int swimID){
        DestroySwimEffect();
        GameObject swimEffectPrefab = swimID == 0 ? this.swimEffectPrefab : swimEffect2Prefab;
		swimEffect = (GameObject)Instantiate(swimEffectPrefab);
		swimEffect.transform.parent = tr;
		swimEffect.transform.localPosition = swimEffectPrefab.transform.localPosition;
		swimEffect.transform.localRotation = swimEffectPrefab.transform.localRotation;
		swimEffect.SetActive(false);
		swimJumpEffect = (GameObject)Instantiate(swimJumpEffectPrefab);
		swimJumpEffect.transform.parent = tr;
		swimJumpEffect.transform.localPosition = swimJumpEffectPrefab.transform.localPosition;
		swimJumpEffect.transform.localRotation = swimJumpEffectPrefab.transform.localRotation;
		swimJumpEffect.SetActive(false);
	}
	
	/// <summary>
	/// 生成游泳开始的特效
	/// </summary>
	void CreateSwimStartEffect(){
		// Created active; it stays until DestroySwimEffect removes it.
		swimStartEffect = (GameObject)Instantiate(swimStartEffectPrefab);
		swimStartEffect.transform.parent = tr;
		swimStartEffect.transform.localPosition = swimStartEffectPrefab.transform.localPosition;
		swimStartEffect.transform.localRotation = swimStartEffectPrefab.transform.localRotation;
		swimStartEffect.SetActive(true);
	}
	
	/// <summary>
	/// 销毁游泳特效
	/// </summary>
	void DestroySwimEffect(){
		// The cached jump particles are cleared with their object, so the next splash looks them
		// up on the new effect.
		if(swimEffect){
			Destroy(swimEffect);
			swimEffect = null;
		}
		
		if(swimJumpEffect){
			Destroy(swimJumpEffect);
			swimJumpEffect = null;
			swimJumpParticles = null;
		}
		
		if(swimStartEffect){
			Destroy(swimStartEffect);
			swimStartEffect = null;
		}
	}
	
	/// <summary>
	/// 播放游泳跳出水面效果
	/// </summary>
	void PlaySwimJumpEffect(){
		// Only while swimming: shows the splash and restarts its particles, looking them up on
		// first use.
		if(isSwimming && swimJumpEffect){
			swimJumpEffect.SetActive(true);
			if(swimJumpParticles == null){
				swimJumpParticles = swimJumpEffect.GetComponentsInChildren<ParticleSystem>();
			}
			PlayParticles(swimJumpParticles);
		}
	}
	
	/// <summary>
	/// 播放粒子效果
	/// </summary>
	/// <param name="particles"></param>
	void PlayParticles(ParticleSystem[] particles){
		// A system that is playing is stopped and cleared first, so every call restarts from an
		// empty state.
		for(int i=0;i<particles.Length;i++){
			if(particles[i].isPlaying){
				particles[i].Stop();
				particles[i].Clear();
			}
			particles[i].Play(); 
		}
	}
	
	/// <summary>
	/// 设置游泳效果是否显示在水面
	/// </summary>
	/// <param name="active"></param>
	public void SetSwimEffectActive(bool active){
		// Changes visibility only while swimming and only when the state actually differs.
		if(isSwimming && swimEffect)
        {
            if (swimEffect.activeSelf != active)
            {
				swimEffect.SetActive(active);
			}
		}
	}
	
	/// <summary>
	/// 进入游泳模式
	/// </summary>
	public void StartSwimRoadMode(){
		// Starts swimming: clears jump and slide and creates the swim effects for the current swim
		// animation. The start animation and start effect play only in Normal mode.
		isSwimming = true;
		isSwimStart = true;
		isJump = false;
		isSlide = false;
		isGrounded = true;
        CreateSwimEffect(modeCtrl.ChangeSwimName());
		if(Master.gameMode == GameMode.Normal){
			modeCtrl.playSwimStart();
			CreateSwimStartEffect();
		}
	}
	
	/// <summary>
	/// 退出游泳模式
	/// </summary>
	public void ExitSwimRoadMode(){
		// Stops swimming: plays the exit animation, removes swim effects, and plays exit
		// particles. The exit object is created on the first exit only, placed by the jump-effect
		// prefab's local transform, and reused afterwards.
		isSwimming = false;
		isSwimExit = true;
		isJump = false;
		isSlide = false;
		isGrounded = true;
		modeCtrl.playSwimExit();
		
		DestroySwimEffect();
		if(swimExitParticles == null){
			GameObject exitEffect = (GameObject)Instantiate(swimExitEffectPrefab);
			exitEffect.transform.parent = tr;
			exitEffect.transform.localPosition = swimJumpEffectPrefab.transform.localPosition;
			exitEffect.transform.localRotation = swimJumpEffectPrefab.transform.localRotation;
			exitEffect.SetActive(true);
			swimExitParticles = exitEffect.GetComponentsInChildren<ParticleSystem>();
		}
		PlayParticles(swimExitParticles);
	}
	
	public bool IsSwimming{
		get{
			return isSwimming;
		}
	}
	
    /// <summary>
    /// 检测进入游泳路段时是否游泳开始或结束动作表演中 以锁定变道
    /// </summary>
    /// <returns></returns>
	public bool LockShiftAction()
    {
		// True while the swim start or exit animation runs, so callers can hold lane changes.
		return isSwimStart || isSwimExit;
	}
    #endregion
	
	#region 护盾
	
    /// <summary>
    /// 控制"护盾"在玩家脚底旋转的特效
    /// </summary>
    /// <param name="_isShow"></param>
    public void IsShowShieldParticle(bool _isShow) {
        // Shows or hides the shield particle under the player.
        objShieldParticle.SetActive(_isShow);
    }

	#endregion




    #region CheckGroundPath
    /// <summary>
    /// Last ground collider given to GetPathId. CheckGroundPath works again only when the downward
    /// ray hits a different collider.
    /// </summary>
    [HideInInspector]
    public Collider curCollider;
    Vector3 temptarget;
    int pathId;
    /// <summary>
    /// On multi-track ground, outside high jump and flight, and not during a shift unless
    /// ignoreShift is set: casts down 10 units from one unit above onto the Ground layer. A new
    /// collider on the current ground that maps to a different road resets the ground to that road
    /// and changes state by waypoint.
    /// </summary>
    public void CheckGroundPath(bool ignoreShift = false)
    {
        if (MapManager.Instance.curGround == null) return;
        if (MapManager.Instance.curGround.trackNodes.Length > 1 && Master.gameMode != GameMode.HighJump && Master.gameMode != GameMode.Fly)
        {
            if (!ignoreShift && IsActionShift()) return;

            temptarget = tr.position + tr.up;
            RaycastHit hit;
            if (Physics.Raycast(temptarget, -tr.up, out hit, 10, 1 << LayerMask.NameToLayer("Ground")))
            {
                if (hit.collider != curCollider)
                {

                    // Colliders from another ground piece are ignored.
                    if (MapManager.Instance.curGround != hit.collider.GetComponentInParent<Ground>()) return;


                    pathId = GetPathId(hit.collider);


                    if (pathId == -1) return;

                    if (MapManager.Instance.curGround.curRoadID == pathId) return;

                    MapManager.Instance.curGround.Reset(pathId);
                    ResetTrackId(temptarget);


                    MapManager.Instance.ChangeCharaterState(
                        MapManager.Instance.curGround.GetWaypointIndex(hit.point));
                }
            }
        }
        else if (MapManager.Instance.curGround.trackNodes.Length == 1 && curCollider != null)
        {

            curCollider = null;
        }
    }

    public void ResetTrackId(Vector3 position)
    {
        // Gives the current ground a new track id from the track info at position.
        TrackInfo info = MapManager.Instance.GetMoveDirection(position, true);
        MapManager.Instance.curGround.ResetTrackID(position, info);
    }

    /// <summary>
    /// curCollider is recorded before any check, so a collider that gives -1 is not tested again
    /// each frame. A BuildPathSelect pathId of 0 means the ground's current road. Colliders without
    /// mesh UVs, or inside an obstacle, give -1. Otherwise the number comes from the grandparent's
    /// name without "track", for example "track2" gives 2.
    /// </summary>
    public int GetPathId(Collider collider)
    {
        try
        {
            curCollider = collider;
            BuildPathSelect selectComponent = collider.GetComponent<BuildPathSelect>();
            if (selectComponent != null)
                return selectComponent.pathId == 0 ? MapManager.Instance.curGround.roadID : selectComponent.pathId;
            if (collider.GetComponent<MeshFilter>() == null || collider.GetComponent<MeshFilter>().mesh.uv.Length == 0
                || collider.GetComponentInParent<ObstacleComponent>() != null)
                return -1;
            return int.Parse((collider.transform.parent.parent).name.Replace("track", ""));
        }
        catch
        {
            // A failure while reading the path (such as a name that does not parse) is logged with
            // the decoration's name and ignored by returning -1.
            HowinLog.Error("路径检测错误，跳过检测，装饰物(" + GetBuildName(collider.transform) + ")做道路时未指明路径");
            return -1;
        }
    }


    string GetBuildName(Transform trans)
    {
        // Walks up from trans and returns the name of the first transform whose parent has a
        // BuildGroup, or an empty string if there is none.
        for (; trans.parent != null; trans = trans.parent)
        {
            if (trans.parent.GetComponent<BuildGroup>())
            {
                return trans.name;
            }
        }
        return "";
    }
    #endregion
}
