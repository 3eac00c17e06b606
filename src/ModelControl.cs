/*
 * Drives the player character's Animation component and its sound effects. Other scripts call the
 * public play methods, which choose a clip name from the current situation (riding a seal,
 * swimming, World Cup dribbling, normal running) and play or cross-fade it. Timed actions run as
 * coroutines that clear canPlayRun while they last and set it again at the end, often calling
 * playRun to go back to the running loop. playRun itself returns early while canPlayRun is false,
 * so it works as a shared lock between actions. The class stores itself in the static self field
 * in Awake so other scripts can reach it.
 */
using UnityEngine;
using System.Collections;
using System;

public class ModelControl : MonoBehaviour {

    public string skateName;
    public string idleName;

    private string headName;
    private string anryName;

    //声音
    //撞墙声音
    public AudioSource hitWallSound;
    //滑行声音
    public AudioSource slideSound;
    //起跳落地声音
    public AudioSource fallSound;
    //跑步，游泳声音
    public AudioSource runSound, jumpSound, swimSound;
    //死亡声音
    public AudioSource dieSound;
    //转弯指示声音
    public AudioSource turnSound;

    private string curAction, preAction;

    public GameObject book;

    public GameObject ragdollPrefab;
    private GameObject ragdoll;
    public Texture2D[] clothes;
    public Transform clothTrans;
    public Animation ani;

    public GameObject Dust;

    public static ModelControl self;

    private bool isPlayJump = false;
    private string aniName;
    private Renderer clothRenderer;

    /// <summary>
    /// Sets the static instance and caches the Animation component before any other script's Start
    /// can call into this one; curAction starts as runName, which is "Run" from its field
    /// initializer.
    /// </summary>
    void Awake()
    {
        self = this;
        ani = GetComponent<Animation>();
        curAction = runName;
    }
    /// <summary>
    /// Every frame while the game is waiting or the tutorial is paused, the animation is held
    /// stopped, except in Tutorial mode, where it keeps playing.
    /// </summary>
    void Update()
    {
        if (Master.gameState == GameState.waiting || PlayerControl.self.ropeFlap.IsTutorialPause())
        {
			if(Master.gameMode!=GameMode.Tutorial)
			{
                ani.Stop();
            }
        }
    }
    
    public void PauseAnim()
    {
        
        ani.Stop();
    }

    //互动结束时执行
    public void ResetPlayRun()
    {
        canPlayRun = true;
        StopAllCoroutines();
        playRun();
    }

    #region swim animation
    /// <summary>
    /// True while either swim transition clip plays, so callers can wait until entering or leaving
    /// the water has finished.
    /// </summary>
    public bool IsSwimAnimHold()
    {
        return ani.IsPlaying(swimStartName) || ani.IsPlaying(swimExitName);
    }
    public void playSwimStart()
    {
        ani.Play(swimStartName);
    }
    //切换泳姿
    public int ChangeSwimName()
    {
        int swimType = 0;
        runName = swimType == 0 ? swimCrawlName : swimBreaststrokeName;
        return swimType;
    }
    public bool IsSwimStartPlaying()
    {
        return ani.IsPlaying(swimStartName);
    }
    public void playSwimExit()
    {
        ani.Play(swimExitName);
        runName = normalRun;
    }
    public bool IsSwimExitPlaying()
    {
        return ani.IsPlaying(swimExitName);
    }

    //游泳跳出水面，排除跳骑海豹
    public void PlaySwimJumpGround()
    {
        ani.Play(swimJumpGroundName);
    }
    public bool IsSwimJumpGroundPlaying()
    {
        return ani.IsPlaying(swimJumpGroundName)||ani.IsPlaying(sealJumpName);
    }
    #endregion

    /// <summary>
    /// Picks the base moving clip without checking canPlayRun or game mode: the seal ride when
    /// mounted, which also plays the same clip on PlayerControl's tiger animation, otherwise the
    /// swim crawl or the plain run.
    /// </summary>
    public void playNormalRun()
    {
        if (PlayerControl.self.IsDriverSeal())
        {
            ani.Play(sealRunName);
            PlayerControl.self.PlayTigerAnim(sealRunName);
        }
        else if (PlayerControl.self.IsSwimming)
        {
            ani.Play(swimCrawlName);
        }
        else
        {
            ani.Play(normalRun);
        }
    }

    /// <summary>
    /// Does nothing in Tutorial mode, while a timed action holds canPlayRun false, or during
    /// playEntering.
    /// </summary>
    public void playRun()
    {
        if (Master.gameMode == GameMode.Tutorial)
            return;

        if (canPlayRun == true && Master.gameState != GameState.playEntering)
        {
            if (PlayerControl.self.IsDriverSeal())
            {
                ani.Play(sealRunName);
                PlayerControl.self.PlayTigerAnim(sealRunName);
            }
            else if (MapManager.Instance.IsWorldCupDribbleMode())
            {
                ani.Play(worldCupRunName);
            }
            else
            {
                ani.Play(runName);
                if (!PlayerControl.self.IsSwimming)
                {
                    // When the run clip has passed its length, it is rewound and the next variant
                    // is picked. Outside World Cup mode, from normal running, Random.Range(0, 100)
                    // gives 0 to 99, so values 0 to 19 (a 20% chance) switch to one of the three
                    // runNames set to loop; any other case goes back to normalRun.
                    if (ani[runName].time >= ani[runName].length)
                    {
                        ani[runName].time = 0;
                        if (!MapManager.Instance.IsWorldCupMode && runName == normalRun && UnityEngine.Random.Range(0, 100) < 20)
                        {
                            runName = runNames[UnityEngine.Random.Range(0, runNames.Length)];
                            ani[runName].wrapMode = WrapMode.Loop;
                        }
                        else
                        {
                            runName = normalRun;
                        }

                    }

                    // The footstep sound is started only if it is not already playing, so calling
                    // playRun every frame does not restart it.
                    if (runSound != null && !runSound.isPlaying)
                    {
                        runSound.Play();
                    }
                }
                else
                {
                    // While swimming no footsteps play; the swim effect is switched on instead.
                    PlayerControl.self.SetSwimEffectActive(true);
                }
            }
        }
    }
    
    //Play end action.
    public void playTaunt()
    {
        // Stops pending timed actions first so none of them calls playRun afterwards and overrides
        // the taunt.
        StopAllCoroutines();
        ani.Play(tauntName);
    }

    /// <summary>
    /// Progress of the taunt clip as a fraction of its length, for example 0.5 halfway through the
    /// first play.
    /// </summary>
    public float TauntAnimNormalTime
    {
        get
        {
            return ani[tauntName].normalizedTime;
        }
    }

    public void playSlowWalk()
    {
        ani.Play("WalkSlow");
    }

    /// <summary>
    /// Cross-fades into a death clip chosen by cause; in water the swim death clip is used whatever
    /// the cause, and causes not listed leave the current animation as it is.
    /// </summary>
    public void playDie(DeadMode deadMode)
    {
        StopAllCoroutines();
        if (PlayerControl.self.IsSwimming)
        {
            ani.CrossFade(swimDeadName);
        }
        else
        {
            switch (deadMode)
            {
                case DeadMode.HitRock:
                case DeadMode.HitStone:
                    ani.CrossFade("DieHithead");
                    break;
                case DeadMode.FallOff:
                    ani.CrossFade("DieFalloff");
                    break;
                case DeadMode.Planting:
                    ani.CrossFade("SinkintuHole");
                    break;
                case DeadMode.Fell:
                    ani.CrossFade("FallInRiver");
                    break;
                case DeadMode.Electricity:
                    ani.CrossFade("DieJiazi");
                    break;
            }
        }
    }
    public void playDieSound()
    {
        dieSound.Play();
    }
    public void playFall()
    {
        ani.Play(fallName);

    }

    public void playCoast()
    {
        ani.CrossFade(coastName);

    }
    /// <summary>
    /// Only starts swimming when no timed action holds the lock; the swim sound is not restarted if
    /// it is already playing.
    /// </summary>
    public void playSwim()
    {
        if (canPlayRun == true)
        {
            StopAllCoroutines();
            ani.Play(swimName);
            if (swimSound != null && !swimSound.isPlaying)
            {
                swimSound.Play();
            }
        }
        
    }

    /// <summary>
    /// Records the turn as curAction and spawns a Dust object 3 units ahead of the PlayerCtrl
    /// object, rotated 270 degrees about X.
    /// </summary>
    public void playTurnLeft()
    {
        curAction = turnLeft;
        ani.Play(turnLeft);

		GameObject.Instantiate(Dust, PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward * 3,Quaternion.Euler(270,0,0));
    }


    public void playTurnRight()
    {
        curAction = turnRight;
        ani.Play(turnRight);

		GameObject.Instantiate(Dust, PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward * 3,Quaternion.Euler(270,0,0));
    }

    /// <summary>
    /// The clip is chosen from the state: seal jump when mounted, a land jump, or the swim jump. A
    /// new land jump clip is chosen only when the current jumpName is not already playing, so
    /// repeated calls during a jump keep the same clip.
    /// </summary>
    public void playJump()
    {
        if (!isPlayJump)
        {
            if (PlayerControl.self.IsDriverSeal())
            {
                jumpName = sealJumpName;
                ani.Stop();
                ani.Play(sealJumpName);
                PlayerControl.self.StopTigerAnim();
                PlayerControl.self.PlayTigerAnim(sealJumpName);
            }
            else if (!PlayerControl.self.IsSwimming)
            {
                if (!ani.IsPlaying(jumpName))
                {
                    if (MapManager.Instance.IsWorldCupDribbleMode())
                    {
                        jumpName = worldCupJumpName;
                    }
                    else if (MonkeyJump.isReady) jumpName = "Jump";
                    else
                    {
                        // Random choice between the two jumpNames entries; Random.Range with
                        // integers excludes the upper bound, so the index is 0 or 1.
                        jumpName = jumpNames[UnityEngine.Random.Range(0, jumpNames.Length)];
                    }
                }
                ani.CrossFade(jumpName);
            }
            else
            {
                jumpName = swimJumpName;
                ani.Play(jumpName);
            }

            
            // The order matters here: StopAllCoroutines cancels any earlier waitJumpOver and sets
            // canPlayRun to true, ResetRun drops a run variant, then a fresh wait is started for
            // this jump.
            StopAllCoroutines();
            ResetRun();
            StartCoroutine("waitJumpOver");
            if (runSound != null && runSound.isPlaying)
            {
                runSound.Stop();
            }
        }
        else
        {
            // If the isPlayJump flag is set, the current jump clip is rewound instead of starting
            // a new jump.
            ani[jumpName].time = 0;
        }
        
    }

    /// <summary>
    /// Waits one full length of the jump clip. JumpInSky is played only if another call has cleared
    /// canPlayRun during the wait, and only on land; either way the lock and the jump flag are
    /// released afterwards.
    /// </summary>
    IEnumerator waitJumpOver()
    {
        yield return new WaitForSeconds(ani[jumpName].length);
        if (canPlayRun == false)
        {
            if (!PlayerControl.self.IsDriverSeal() && !PlayerControl.self.IsSwimming && !MapManager.Instance.IsWorldCupDribbleMode())
            {
                ani.Play("JumpInSky");
            }
            
            canPlayRun = true;
        }
        isPlayJump = false;
    }

    /// <summary>
    /// Only stops a Jump coroutine started by name, since StopCoroutine with a string matches only
    /// coroutines started with the same string.
    /// </summary>
    public void StopJump()
    {
        StopCoroutine("Jump");
        isPlayJump = false;
    }
    /// <summary>
    /// Holds the lock and the jump flag for the length of the named clip.
    /// </summary>
    IEnumerator Jump(string aniName)
    {
        canPlayRun = false;
        isPlayJump = true;
        yield return new WaitForSeconds(ani[aniName].length);
      

        isPlayJump = false;
        canPlayRun = true;

    }

    /// <summary>
    /// Plays the hang clip and queues JumpInSky to fade in once it ends.
    /// </summary>
    public void PlayMonkeyHand()
    {
        ani.CrossFade("MonkeyHang");
        ani.CrossFadeQueued("JumpInSky");
    }
    
    /// <summary>
    /// Drops any random run variant back to the plain run; while swimming runName is left on the
    /// swim stroke.
    /// </summary>
    void ResetRun()
    {
        if (!PlayerControl.self.IsSwimming)
        {
            runName = normalRun;
        }
    }

    public string GetSlideName()
    {
        if (PlayerControl.self.IsSwimming)
        {
            return swimSlideName;
        }
        else
            return slideName;
    }
    #region 滑雪

    public void playSkate()
    {
        ani.Play(skateName);
    }
  
   
    #endregion

    /// <summary>
    /// Plays the idle clip and then waits out its length.
    /// </summary>
    IEnumerator PlayIdle()
    {
        ani.Play(idleName);
        yield return new WaitForSeconds(ani[idleName].length);       
    }
	public void PlayHead()
	{
		ani.Play(headName);

	}
	

    public void PlayAngry()
    {
        ani.Play(anryName);
    }

    /// <summary>
    /// Name of the clip chosen by PlayEndFly; PlayEndFlyAni reads it to know how long to wait.
    /// </summary>
    string flyAniName = "";
    /// <summary>
    /// Sets isEndFling so playFly cannot interrupt the landing, and holds canPlayRun. The clip is
    /// EndFly3 for the monkey king, otherwise it depends on flyType (1 gives EndFly). Nothing
    /// starts again while EndFly is already playing.
    /// </summary>
    public void PlayEndFly()
    {
        isEndFling = true;
        canPlayRun = false;
        if (!ani.IsPlaying("EndFly"))
        {

            if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsMonkeyKing())
            {
                flyAniName = "EndFly3";
            }
            else
            {
                if (PlayerControl.self.flyType == 1)
                {
                    flyAniName = "EndFly";
                }
                else
                {
                    flyAniName = "EndFly3";
                }
            }
            
            ani.Play(flyAniName);
            StartCoroutine("PlayEndFlyAni");
        }
    }

    /// <summary>
    /// Releases both flags once the chosen end-of-flight clip has had its full length.
    /// </summary>
    IEnumerator PlayEndFlyAni()
    {
        canPlayRun = false;
        yield return new WaitForSeconds(ani[flyAniName].length);
      
        canPlayRun = true;
        isEndFling = false;
    }

    public void StopPlay()
    {
        ani.Stop();
    }

    /// <summary>
    /// Returns early when the sound is missing or already playing, so repeated hits do not restart
    /// it.
    /// </summary>
    public void HitWallSound()
    {
		if (hitWallSound == null || hitWallSound.isPlaying == true)
		{
			return;
		}
 
        hitWallSound.Play();
    }

    public void JumpSound()
    {
    }
    public void FallSound()
    {
        if (fallSound != null && !fallSound.isPlaying)
        {
            fallSound.Play();
        }
    }

    /// <summary>
    /// Hides the animated model and spawns the ragdoll at its pose. Deactivating the GameObject
    /// also stops this component's coroutines.
    /// </summary>
    public void EnableRagdoll()
    {
        gameObject.SetActive(false);
        ragdoll = (GameObject)Instantiate(ragdollPrefab, transform.position, transform.rotation);
    }
    /// <summary>
    /// Brings the animated model back and destroys the spawned ragdoll, if any; it is safe to call
    /// more than once because the reference is cleared.
    /// </summary>
    public void DisableRagdoll()
    {
        gameObject.SetActive(true);
        if (ragdoll != null)
        {
            Destroy(ragdoll);
            ragdoll = null;
        }
    }

    /// <summary>
    /// The renderer is looked up once and cached. The texture is set on sharedMaterial, so every
    /// renderer using that material changes too; index must be inside the clothes array.
    /// </summary>
    public void ChangeClothes(int index)
    {
		if (clothRenderer == null)
		{
			clothRenderer = clothTrans.GetComponent<Renderer>();
		}
		clothRenderer.sharedMaterial.SetTexture("_MainTex", clothes[index]);

    }


    public void setRevivePose()
    {

    }
    #region 撞墙动作
    /// <summary>
    /// Ignored while PlayerControl locks sideways actions. Stopping before starting restarts the
    /// hit if it is already running instead of running two copies.
    /// </summary>
    public void playHitLeft()
    {
        if (PlayerControl.self.LockShiftAction()) return;
        StopCoroutine("HitLeftWall");
        StartCoroutine("HitLeftWall");
    }

    /// <summary>
    /// The clip is rewound so a repeated hit plays from the start, and the same clip name is sent
    /// to PlayerControl's tiger animation. The wait divides by aniSpeed, which is 1 here, so it
    /// lasts one clip length before the run loop resumes.
    /// </summary>
    IEnumerator HitLeftWall()
    {
        canPlayRun = false;
        string leftName = "HitLeftWall";
        if (PlayerControl.self.IsDriverSeal())
        {
            leftName = sealLeftName;
        }
        else if(PlayerControl.self.IsSwimming)
        {
            leftName = swimLeftName;
        }
        ani[leftName].time = 0;
        ani.CrossFade(leftName);
        PlayerControl.self.CrossTigerAnim(leftName);

        ResetRun();
        yield return new WaitForSeconds(ani[leftName].length / aniSpeed);
       
        //End
        canPlayRun = true;
        playRun();
    }

    /// <summary>
    /// Besides the shift lock, the right-wall hit only plays in SoulRaid mode; in other modes the
    /// call does nothing.
    /// </summary>
    public void playHitRight()
    {
        if (PlayerControl.self.LockShiftAction()) return;
        if (Master.gameMode == GameMode.SoulRaid)
        {
            StopCoroutine("HitRightWall");
            StartCoroutine("HitRightWall");
        }
    }

    IEnumerator HitRightWall()
    {
        canPlayRun = false;
        string rightName = "HitRightWall";
        if (PlayerControl.self.IsDriverSeal())
        {
            rightName = sealRightName;
        }
		else if(PlayerControl.self.IsSwimming)
		{
			rightName = swimRightName;
		}
        ani[rightName].time = 0;
        ani.CrossFade(rightName);
        PlayerControl.self.CrossTigerAnim(rightName);
        ResetRun();
        yield return new WaitForSeconds(ani[rightName].length / aniSpeed);
        //End
        canPlayRun = true;
        playRun();
    }
    /// <summary>
    /// Ignored in BearFish mode and while sideways actions are locked.
    /// </summary>
    public void playJumpLeft()
    {
        if (Master.gameMode == GameMode.BearFish || PlayerControl.self.LockShiftAction())
            return;
        StartCoroutine("JumpLeft");
    }

    /// <summary>
    /// Plays the dodge clip for the current state and queues the matching moving clip behind it, so
    /// the character keeps moving even before the wait ends. ResetRun runs before queueing, so the
    /// queued land clip is the plain run and not a variant.
    /// </summary>
    IEnumerator JumpLeft()
    {
        canPlayRun = false;
        string leftName = "JumpLeft";
        if (MapManager.Instance.IsWorldCupDribbleMode())
        {
            leftName = worldCupLeftName;
        }
        else if (PlayerControl.self.IsDriverSeal())
        {
            leftName = sealLeftName;
        }
        else if (PlayerControl.self.IsSwimming)
        {
            leftName = swimLeftName;
        }
        ResetRun();
        ani[leftName].time = 0;
        ani.Play(leftName);
        if (MapManager.Instance.IsWorldCupDribbleMode())
        {
            ani.PlayQueued(worldCupRunName);
        }
        else if (PlayerControl.self.IsDriverSeal())
        {
            ani.PlayQueued(sealRunName);
        }
        else
        {
            ani.PlayQueued(runName);
        }
        PlayerControl.self.PlayQueuedTigerAnim(leftName, sealRunName);
        // After one clip length the lock is released and playRun takes over from the queued clip.
        yield return new WaitForSeconds(ani[leftName].length / aniSpeed);
        //End
        canPlayRun = true;
        playRun();
    }
    public void playJumpRight()
    {
        if (Master.gameMode == GameMode.BearFish || PlayerControl.self.LockShiftAction())
            return;
        StartCoroutine("JumpRight");
    }

    /// <summary>
    /// Mirror of JumpLeft using the right-side clips.
    /// </summary>
    IEnumerator JumpRight()
    {
        canPlayRun = false;
        string rightName = "JumpRight";
        if (MapManager.Instance.IsWorldCupDribbleMode())
        {
            rightName = worldCupRightName;
        }
        else if (PlayerControl.self.IsDriverSeal())
        {
            rightName = sealRightName;
        }
        else if (PlayerControl.self.IsSwimming)
        {
            rightName = swimRightName;
        }
        ResetRun();
        ani[rightName].time = 0;
        ani.Play(rightName);
        if (MapManager.Instance.IsWorldCupDribbleMode())
        {
            ani.PlayQueued(worldCupRunName);
        }
        else if (PlayerControl.self.IsDriverSeal())
        {
            ani.PlayQueued(sealRunName);
        }
        else
        {
            ani.PlayQueued(runName);
        }
        PlayerControl.self.PlayQueuedTigerAnim(rightName, sealRunName);
        yield return new WaitForSeconds(ani[rightName].length / aniSpeed);
        //End
        canPlayRun = true;
        playRun();
    }
    #endregion


    /// <summary>
    /// Skipped while the end-of-flight clip plays. Fly2 is used for the monkey king, otherwise Fly
    /// when flyType is 1 and Fly3 for any other value.
    /// </summary>
    public void playFly()
    {
        if (isEndFling) return;
        if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsMonkeyKing())
            ani.Play("Fly2");
        else 
        if (PlayerControl.self.flyType == 1)
            ani.Play("Fly");
        else 
            ani.Play("Fly3");
    }

    /// <summary>
    /// Clears canPlayRun with no timer; it stays false until another call resets it.
    /// </summary>
    public void PlayGrowUp()
    {
        canPlayRun = false;
        ani.Play("GrowUp");
    }

    /// <summary>
    /// Kick clears the lock when its clip ends.
    /// </summary>
    public void PlayKick()
    {
        StartCoroutine("Kick");
        canPlayRun = false;
    }


    IEnumerator Kick()
    {
        ani.Play("Kick");
        yield return new WaitForSeconds(ani["Kick"].length);
        canPlayRun = true;
    }

    /// <summary>
    /// Clip names are used as keys into the Animation component, so each must match a clip on the
    /// model; ani[name] on a missing clip returns null and the length or time access fails.
    /// </summary>
    string runName = "Run";
    string driveName = "DriveTiger";
    public string jumpName = "Jump";
    public string slideName = "Slide";
    string fallName = "Fly";
    string coastName = "Coast";
    string swimName = "Swim";
    string turnLeft = "TurnLeft";
    string turnRight = "TurnRight";
    string jumpWaterName = "JumpWater";
    string jumpFallName = "JumpFly";
    string endFlyName = "EndFly";
    /// <summary>
    /// The taunt, swim, seal and World Cup names refer to clips with Chinese names on the model.
    /// </summary>
    string tauntName = "游戏失败嘲讽动作";
    string swimStartName = "跑步接游泳";
    string swimCrawlName = "游泳_狗刨式";
    string swimBreaststrokeName = "游泳_蛙泳式";
    string swimJumpName = "游泳上跳";
    string swimJumpGroundName = "游泳上跳出水";
    string swimSlideName = "游泳下滑";
    string swimLeftName = "游泳左滑";
    string swimRightName = "游泳右滑";
    string swimExitName = "游泳接跑步";
    string swimDeadName = "游泳死亡";
    string sealRunName = "骑海豹_骑行";
    string sealLeftName = "骑海豹_左滑";
    string sealRightName = "骑海豹_右滑";
    string sealJumpName = "骑海豹_上跳";
    string worldCupRunName = "带球跑";
    string worldCupJumpName = "上跳";
    string worldCupLeftName = "带球左移";
    string worldCupRightName = "带球右移";

    /// <summary>
    /// Divisor for the hit and dodge waits; it must stay non-zero.
    /// </summary>
    float aniSpeed = 1;
    /// <summary>
    /// Shared lock: timed actions set it false and playRun and playSwim do nothing until it is true
    /// again.
    /// </summary>
    public bool canPlayRun = true;

    string normalRun = "Run";

    string runName2 ="Run_turnround";
    /// <summary>
    /// Idle run variants that playRun may pick; each must exist as a clip because its wrapMode is
    /// set to Loop.
    /// </summary>
    string[] runNames = {"Run_turnround","Run_makeface","HitAss"};
    string[] jumpNames = {"Jump","Jump_rotate"};

    bool isEndFling = false;

    public void EndDriveTiger()
    {
        canPlayRun = true;
        playRun();
    }

    /// <summary>
    /// Does not restart the ride if its clip is already playing; otherwise it cancels pending timed
    /// actions first.
    /// </summary>
    public void PlayDriveTiger()
    {
        if (!ani.IsPlaying(driveName))
        {
            StopAllCoroutines();
            ani.Play(driveName);
        }
    }

    public bool isPlayHighJump = false;
    /// <summary>
    /// Guards against starting a second high jump while isPlayHighJump is set.
    /// </summary>
    public void playHighJump()
    {

        if (isPlayHighJump == false)
        {
            StopAllCoroutines();
            StartCoroutine("HighJump");
        }
    }

    public void StopHighJump()
    {
        StopCoroutine("HighJump");
    }

    /// <summary>
    /// Plays the high jump, then switches to JumpInSky after one clip length.
    /// </summary>
    IEnumerator HighJump()
    {
        isPlayHighJump = true;
        ani.Play("HighJump");
        yield return new WaitForSeconds(ani["HighJump"].length);
        ani.Play("JumpInSky");
        yield return 0;
    }

    public void PlayJumpInSky()
    {
        ani.CrossFadeQueued("JumpInSky");
    }

    public void playEndHighJump()
    {
        StartCoroutine("doPlayEndHighJump");
    }

    /// <summary>
    /// Releases the lock once the landing clip has had its full length.
    /// </summary>
    IEnumerator doPlayEndHighJump()
    {
        ani.Play("EndHighJump");

        yield return new WaitForSeconds(ani["EndHighJump"].length);

        canPlayRun = true;
    }
    /// <summary>
    /// Hides MonoBehaviour.StopAllCoroutines. Calls made inside this class reach this version, so
    /// cancelling coroutines also releases canPlayRun and isEndFling, which the stopped coroutines
    /// would otherwise have reset.
    /// </summary>
    public void StopAllCoroutines()
    {
        canPlayRun = true;
        isEndFling = false;
        base.StopAllCoroutines();
    }

    /// <summary>
    /// While riding the seal there is no slide; the seal run plays instead. Otherwise the footstep
    /// sound stops and the slide runs as a coroutine.
    /// </summary>
    public void playSlide(float normalTime)
    {
        StopAllCoroutines();
        if (PlayerControl.self.IsDriverSeal())
        {
            ani.Play(sealRunName);
            PlayerControl.self.PlayTigerAnim(sealRunName);
        }
        else
        {
            StartCoroutine("doSlider", normalTime);
            if (runSound != null && runSound.isPlaying)
            {
                runSound.Stop();
            }
        }
        
    }
    /// <summary>
    /// In water the swim slide starts at normalTime and waits only for the rest of the clip. For
    /// example, a 1.2 s clip with normalTime 0.25 waits 1.2 × 0.75 = 0.9 s. On land the animation
    /// is stopped first so the slide always starts from its beginning and lasts one full length.
    /// </summary>
    IEnumerator doSlider(float normalTime)
    {
        canPlayRun = false;
        ResetRun();
        if (PlayerControl.self.IsSwimming)
        {
            ani[swimSlideName].normalizedTime = normalTime;
            ani.Play(swimSlideName);
            yield return new WaitForSeconds(ani[swimSlideName].length * (1-normalTime));
        }
        else
        {
            ani.Stop();
            ani.Play(slideName);
            yield return new WaitForSeconds(ani[slideName].length);
        }

        canPlayRun = true;
    }
}
