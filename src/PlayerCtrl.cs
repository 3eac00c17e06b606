/*
 * Drives a runner character through Unity's CharacterController. Each frame, Update calls
 * NormalRun, which sets forward speed from a slowly growing multiplier, lets the jump, slide,
 * animation and wall-shift steps edit the local moveDirection vector, then turns it into a
 * world-space move. Jump and slide requests arrive as m_gestureId through forceDoJump and
 * forceDoSlide, and applyJump and applyDown clear them once handled. Side hits from the last move
 * are stored in leanWall and limit sideways speed on the next frame, and calcMotion calls SetDie
 * after three frames with almost no forward progress. Coin pickups raise the audio pitch, and
 * UpdateCoinSound resets it after a pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*
    人物控制类
*/
public class PlayerCtrl : MonoBehaviour
{
    private Vector2 touchBegin = Vector2.zero;
    private float angleValue = 0.6f;
    private float length = 10f;

    /////////////////////////////////////////////////////////////////////
    
    /*
        身体躲开障碍物的左右浮动。
    */
    public enum LeanWall{
        none,       //人没有位移
        left,       //向左移动
        right,
    }
    /////////////////////////////////////////////////////////////////////
    //以下是人在吃到金币时发出的音效
    private int curCoinSoundIndex = 0;
    public float pitchOffset = 0.1f;
    public float maxPitch = 2f;
    public float minPitch = 0f;

    private float naviTime = 0.5f;

    private float naviAcceleration = 0.2f;
    //玩家偏左偏右的速度
    private float m_shiftSpeed = 70;

    private float naviShift = 0f;
    //用于玩家左右偏移。当为0，人在中间。
    private float naviMaxShift = 2f;
    //玩家跳跃的时候左右转弯的时候的旋转速度。
    private float m_rotationSpeed = 15;
    //玩家跳起时的起跳速度。
    public float jumpSpeed = 12.0f;
    //玩家跳跃下落时的重力速度，值越小，下落越快。
    public float jumpGravity = -25;
    private bool naviCanJump = true;
    //看着上一个地面，某一个玩家还是处于地面的状态，使用 gravity 是用于模拟玩家下降的状态。
    public bool useGravity = true;

    //飞行的左右偏移
    private float flyShift_X = 0f;
    //飞行的上下偏移
    private float flyShift_Y = 0f;

    //飞行的距离
    private float height = 86959;
    private float distance = 0f;

    //表示现在玩家朝哪个方向移动
    private Vector3 moveDirection = Vector3.forward;

    //玩家前进的速度
    public float m_moveSpeed = 20;
    public float m_swimSpeed = 10;

    //线特技上滑轮时的速度。
    public float MaxMultiSpeed = 1.5f;

    private float m_accelerationSpeed = 1;

    //碰到一些东西的时候， 玩家将不能继续前进， 要在下一个canRun介入的时候跳跃或者左右走。
    private bool canRun = true;
    
    public bool invincible = false;

    //对发射间的时候对可能有用。不会执行。
    private bool beforeTurn = false;
    //当顺着地方曲线走立山坡的时候、会左右抖动。
    private float rotatFrams = 1f;

    /////////////////////////////////////////////////////////////////////
    /*
        下面是人在上下坡、转弯的一些特殊表现属性。
    */
    
    public GameObject normal;
    public GameObject[] Roles;

    
    /// <summary>
    /// Set in Start to the most recently started instance; RotatePlayerSmooth rotates this instance
    /// rather than the one that started the coroutine.
    /// </summary>
    public static PlayerCtrl self;
    
    //自身的transform。
    private Transform tr;
    //方向控制。
    private CharacterController controller;
    //模型控制。
    private ModelControl modelControl;

    private AudioSource m_audio;
    private float preCoinTime = 0;

    public bool isSpline = false;
    public float splineTime = 0;

    //偏移量。
    private float offsetX = 0;
    //之前的向前移动的量
    private Vector3 prePos;

    private float playTime = 1f;

    private Vector3 naviPos;
    private Vector3 naviPrePos;
    private Vector3 naviLookPoint;
    private Quaternion m_targetRot;
    private float naviJumpHeight;

    /// <summary>
    /// Runs before Start, so m_audio is ready before any PlayCoinTrigger call.
    /// </summary>
    void Awake(){
        m_audio = GetComponent<AudioSource>();
    }

    //初始化函数。
	void Start () {
        // Update relies on Init, because controller, tr and modelControl are only assigned there.
        this.coinSoundNum = coinTrigger.Length;
        self = this;
        Init();
    }

    //初始化
    public void Init(){
        
        InitRole();
        playTime = 1f;
        tr = transform;

        m_gestureId = Gesture.none;

        // A value of -1 means no jump is pending; applyJump launches only while this is above
        // zero.
        doingJumpTime = -1;
        
        jumpTime = 0;
        doingJump = false;
        
        downLastTime = 0;
        
        beforeTurn = false;
        useGravity = true;
        turnType = TurnType.none;

        m_playerState = PlayerState.normal;
        
        controller = this.GetComponent<UnityEngine.CharacterController>();

        SetForwardDirection(tr.forward);
        ShowPlayer();
    }
    
    public void InitRole()
    {
        // Roles needs at least one element; index 0 becomes the visible model, and every animation
        // and sound call goes through its ModelControl.
        normal = Roles[0] as GameObject;
        
        normal.SetActive(true);
        
        modelControl = normal.GetComponent<ModelControl>();
    }

    void LateUpdate(){
    }


    //吃到金币导致的声音效果。
    public void PlayCoinTrigger(){
        AudioClip clip = coinTrigger[0];
        //音效节奏。
        m_audio.pitch += pitchOffset;

        // The pitch wraps instead of clamping: once it exceeds maxPitch it falls to minPitch, and
        // the next pickups climb again from there.
        if(m_audio.pitch > maxPitch) m_audio.pitch = minPitch;
        
        m_audio.PlayOneShot(clip);
        preCoinTime = Time.time;
    }

    //当金币声音和上一个金币声音触发间隔 大于  0.4f的时候，则重置金币音效。
    public void UpdateCoinSound(){
        // If more than 0.4 seconds pass between pickups, the next coin starts again from pitch 1.
        if((Time.time - preCoinTime > 0.4f)){
            curCoinSoundIndex = 0;
            this.m_audio.pitch = 1f;
        }
    }

    //负责滑轮运行逻辑
    private void Update () {
        NormalRun();
    }

    private int curPath;
    
    //特技滑轮运行逻辑
    private void SplineRun(){
        if(Input.GetKeyDown(KeyCode.A)){
            // A only lowers curPath while it is at least 0, and D only raises it while it is at
            // most 0, so curPath stays between -1 and 1.
            if(curPath >= 0)   curPath--;
        }else if(Input.GetKeyDown(KeyCode.D)){
            if(curPath <= 0)   curPath++;
        }
        splineTime += Time.deltaTime;
    }

    private bool doingJump;
    private float jumpTime = 0f;
    

    //跳跃的间隔时间。
    private float downLastTime = 0f;
    
    public float slowdownTime = 0f;

    //靠在了墙上，还能不能重新设置人的朝向
    private LeanWall leanWall = LeanWall.none;
    //人物跑动逻辑。
    private Vector3 motion;

    private float accelerationLastTime = 0;
    private float normalLookHeight;

    public Transform m_headTransform;

    private void NormalRun(){
        // Forward speed is m_moveSpeed times playTime. playTime grows by 0.002 per second and is
        // clamped to [1, MaxMultiSpeed], so going from 1 to 1.5 takes 250 seconds and raises speed
        // from 20 to 30.
        this.moveDirection.z = m_moveSpeed * getMultiSpeed();
        playTime += Time.deltaTime *0.002f;
        playTime = Mathf.Clamp(playTime,1f,MaxMultiSpeed);
        // This ground check runs before applyJump, so landing clears doingJump and zeroes
        // doingJumpTime before a new jump request is read in the same frame.
        if(controller.isGrounded){
            doingJump = false;
            doingJumpTime = 0;
            normalLookHeight = this.m_headTransform.position.y;
            moveDirection.y = 0;
        }
        //执行转弯逻辑。
        applyTurn();
        applyJump();
        applyDown();
        applyAnimation();
        //执行向左右前移动逻辑。
        applyShift();
        //通过相反的运算，得到玩家究竟朝哪个方向前进。
        motion = tr.TransformDirection(moveDirection) * Time.deltaTime;
        //如果此次玩家可以跑，则执行。
        if(canRun){
            calcMotion();
            CollisionFlags flags = controller.Move(motion);
            leanWall = LeanWall.none;
            if((flags & CollisionFlags.Sides)!=0){
                // A side hit is blamed on the direction of sideways speed; an x of exactly 0 is
                // recorded as left.
                leanWall = moveDirection.x >0?LeanWall.right:LeanWall.left;
            }           
        }
    }

    private void applyGravity(){
        if(!controller.isGrounded){
                moveDirection.y += this.jumpGravity * Time.deltaTime;    
        }
    }
        
    private void applyShift(){
        switch(leanWall){ 
            case LeanWall.left:
                // Against a left wall, x is held at -0.5 or more. Against a right wall, any
                // positive x becomes 0.5, so pushing into the wall stays small.
                this.moveDirection.x = Mathf.Clamp(this.moveDirection.x, -0.5f,this.m_shiftSpeed);
            break;
            case LeanWall.right:
                this.moveDirection.x = this.moveDirection.x > 0 ? 0.5f:this.moveDirection.x;
            break;
        }
    }
    //执行跳跃逻辑
    private void applyJump(){
        // During a jump, a new jump request in the first 0.8 seconds is dropped; after that it
        // stays queued. Outside a jump, the request refreshes a 0.1-second window every frame
        // until the player is grounded.
        if(m_gestureId == Gesture.up){
            if(doingJump){
                if(jumpTime < 0.8f){
                    m_gestureId = Gesture.none;
                }
            }else{
                print("doing jump m_gestureId = Gesture.up");
                doingJumpTime = 0.1f;
            }
        }
	    if(m_gestureId == Gesture.down  && jumpTime < 0.8f && doingJump){
            m_gestureId = Gesture.none;
        }
        // The launch happens only on the ground with a pending window. It clears the request and
        // resets jumpTime, so the arc below starts at t = 0.
        if(controller.isGrounded && doingJumpTime > 0){
            moveDirection.y = jumpSpeed;
            m_gestureId = Gesture.none;
            print("set m_gestureId Gesture.none");
            doingJumpTime = -1;
            jumpTime = 0;
            modelControl.StopJump();
            modelControl.JumpSound();
            doingJump = true;
            downLastTime = -1;
        }
        if(doingJumpTime > 0){
            doingJumpTime -= Time.deltaTime;
        }

        if(doingJump){
            jumpTime += Time.deltaTime;
            // Vertical speed comes from elapsed time rather than being added up. With 12 and -25,
            // it reaches zero at 0.48 s (peak about 2.88 units) and the player returns to take-off
            // height at 0.96 s.
            moveDirection.y = jumpSpeed + jumpGravity * jumpTime;
        }else if(!controller.isGrounded && this.useGravity){
            // A fall that did not start with a jump adds gravity frame by frame, and only while
            // useGravity is set.
            moveDirection.y += this.jumpGravity * Time.deltaTime;
        }else{
            moveDirection.y = 0;
        }
    }

    public void forceDoJump(){
        m_gestureId = Gesture.up;
    }

    public void forceDoSlide(){
        m_gestureId = Gesture.down;
    }

    private void applyDown(){
        if(m_gestureId == Gesture.down){
            // A slide starts only after the previous one has run out. A request during a slide is
            // thrown away, not queued.
            if(downLastTime <= 0){
                m_gestureId = Gesture.none;
                downLastTime = 0.8f;
                modelControl.playSlide(0);
            }else{
                m_gestureId = Gesture.none;
            }
        }
    }
    //在即将转弯的时候，会转变玩家的朝向。
    private int turnDirection = 0;
    private bool canTurn = false;
    private TurnType turnType = TurnType.none;
    private float turnDelayTime = 0f;
    private Transform turnTrans = null;  
    private bool doingTurn = false;
    //转弯逻辑。
    private void applyTurn(){
    }
    //播放转弯动画20毫秒，转弯lock结束
    IEnumerator ChangeTurnState(){
        // doingTurn is cleared 0.02 seconds after the coroutine starts.
        yield return new WaitForSeconds(0.02f);
        doingTurn = false;
        
    }

    private void applyAnimation(){
        // Animations have a fixed priority: slide, then jump, then pre-turn, then run. The slide
        // timer counts down only here, so IsSlide depends on this step running every frame.
        if(downLastTime > 0)  {//翻滚动画
            downLastTime -= Time.deltaTime;
        }
        else if(doingJump){//跳起动画
            modelControl.playJump();
        }
        else if(beforeTurn){//转弯动画
            if(turnDirection == -1){
                modelControl.playTurnLeft();
            }else if(turnDirection == 1){
                modelControl.playTurnRight();
            }
        }
        else{//普通跑动画
            modelControl.playRun();
        }
    }

    public bool IsSlide(){
        if(downLastTime > 0)  {
            return true;
        }
        return false;
    }

    public void SetGestureId(Gesture _gesture){
    }

    private Gesture m_gestureId= Gesture.none;


    private void ContinueGuideGame()
    {
    }

    /// <summary>
    /// There are three kinds of values: -1 after init or launch, 0 after grounding, and a positive
    /// value for the remaining window of a requested jump.
    /// </summary>
    private float doingJumpTime = 0;

    //获取高度
    private float GetHeight(Vector3 v){
        Ray ray = new Ray(v,Vector3.down);
        RaycastHit hit = new RaycastHit();
        // The ray reaches 15 units down; a result of 0 can mean either touching the ground or no
        // ground in range.
        if(Physics.Raycast(ray, out hit, 15)){
            return v.y - hit.point.y;
        }
        return 0;
    }

    public void SetForwardDirection(Vector3 forward){
        m_forwardDirection = forward;
    }

    private Vector3 m_forwardDirection;


    public float getFlyHeightPercent(){
        // This is the fraction of height still left: 1 when distance is 0, and it drops below 0
        // once distance is past height.
        return (height - distance)/height;
    }

    public string getFlyHeight(){
        
        if(height - distance > 0){
            // Once distance reaches height, the text is empty instead of zero or a negative
            // number.
            return ""+(int)(height - distance) ;
        }else{
            return "";
        }
    }

    //进入特技样条曲线，或者跳出特技曲线。
    public void SetSplineEnd(){
    }

    public void SetSplineStart(Transform tar){
    }

    public float getMultiSpeed(){
        return playTime;
    }

    public void SetMustTurn(){
    }


    private Transform reviveTrans;
    private PlayerState m_playerState;
    private Vector3 preLocation;
    private int cantMoveCount = 0;
    private void calcMotion(){
        // calcMotion only counts while the state is normal, which Init sets.
        if(m_playerState != PlayerState.normal)  return;
        Vector3 dir = tr.position - preLocation;
        preLocation = tr.position;
        // This is how far the previous move went along the facing direction. Three calls in a row
        // under 0.1 units call SetDie and reset the count. On the first call, preLocation is still
        // the zero vector.
        float xb = Vector3.Dot(tr.forward,dir);
        if(xb < 0.1f){
            cantMoveCount++;
            if(cantMoveCount >= 3){
                SetDie();
                cantMoveCount = 0;
            }
        }else{
            cantMoveCount = 0;
        }
    }

    public void SetPlayerAni(){
        modelControl = normal.GetComponent<ModelControl>();
    }

    public void Revive(){
    }

    public void SetDie(){
    }
    //展示玛格粒子特效
    public void ShowMagnetParticle(bool show){
    }

    public void HidePlayer(){
        // Only the first SkinnedMeshRenderer under the model is toggled, and nothing changes while
        // the model is inactive.
        if(normal.activeSelf)
        normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;    
    }

    public void ShowPlayer(){
        if(normal.activeSelf)
        normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
    }

    public int coinSoundNum;
    public AudioClip[] coinTrigger;
    //即将转弯触发的盒子。
    void OnTriggerEnter (Collider other) {
        /////////该情况触发转弯盒子较为频繁。
        if (other.CompareTag("turn_box")){
            // The trigger's name picks the turn type, and before_turn switches on the turn
            // animation in applyAnimation. turnTrans is recorded for any turn_box, even one with a
            // name that is not recognised.
            if (other.name.Equals("turn_both")){
                turnType = TurnType.both;
            }else if (other.name.Equals("turn_left")){
                turnType = TurnType.left;
            }else if (other.name.Equals("turn_right")){     
                turnType = TurnType.right;
            }else if (other.name.Equals("before_turn")){
                beforeTurn = true;
            }
            turnTrans = other.transform;
        }else if (other.CompareTag("end")){
            // The revive point is the trigger's first child when it has one, otherwise the trigger
            // itself.
            if (other.transform.childCount > 0)
                reviveTrans = other.transform.GetChild(0);
            else
                reviveTrans = other.transform;
            if (other.name.Length > 3)
            {

            }
        }   
    }
    
    public GameObject awardSpark;
    public void createAwardSpard(){
        // 万能奖励页面的闪光粒子效果
        GameObject spark = GameObject.Instantiate(awardSpark,this.transform.position+this.transform.forward*1 + this.transform.up*1.8f,Quaternion.identity);
        // The spark appears 1 unit ahead of the player and 1.8 units up. Parenting makes it follow
        // the player afterwards.
        spark.transform.parent = this.transform;
    }

    public void RotatePlayer(float angle,float frams){
        // rotatFrams is a shared field read on every loop step, so starting a second rotation
        // changes the step size of one still running.
        this.rotatFrams = frams;
        StartCoroutine("RotatePlayerSmooth",angle);
    }  

    IEnumerator RotatePlayerSmooth(float angle){
        // Each frame turns the player about its local right axis by angle divided by frames. For
        // example, angle 30 over 10 frames gives 3 degrees per frame.
        for(int i = 0;i < rotatFrams;i ++){
            PlayerCtrl.self.transform.Rotate(Vector3.right, angle/rotatFrams);
            yield return 0;
        }
        
        
    }
    
}
