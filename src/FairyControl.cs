/*
 * Keeps a companion model at an offset from the player every frame and plays random show
 * animations on a timer. It also reacts to jump, slide and tiger flags set elsewhere, and eases
 * the model aside after it touches certain obstacle triggers. InitFairy asks PriviVelManager's
 * mInf for a model through the onGotModel callback, which attaches the model and enables the
 * component; without a model the component stays disabled. LateUpdate reads PlayerControl's target
 * position and rotation. OnTriggerEnter sets collisionDetected and dir, which LateUpdate then
 * turns into an eased offset.
 */
using UnityEngine;
using System.Collections;

public class FairyControl : MonoBehaviour {
	public GameObject[] pets;
	/// <summary>
	/// Holds the most recently awakened instance; onGotModel and InitFairy act through it.
	/// </summary>
	public static FairyControl self;
	
	private Transform mTransform;

	public PlayerControl playerControl;
	//自身状态
	public  State state;
	
	public Animation anim;
	
	//娃娃位置
	public Vector3 deltaPos;
	
	public GameObject fairy;
	void Awake(){
		self = this;
		playerControl = PlayerControl.self;
		mTransform = transform;
		state = State.right;
		// The y offset is a whole number from 17 to 19, because integer Random.Range excludes its
		// upper bound. The offset is applied in the fairy's local directions.
		deltaPos = new Vector3(6,Random.Range(17,20),-10);
	}
	
	public bool isFairyJump;
	public bool isFairySlide;
	public bool isDrivingTiger;

	void OnEnable(){
		// SetState first runs after 0.5 s, then every 5 s. Cancelling in OnDisable keeps repeated
		// enables from stacking timers.
		InvokeRepeating("SetState",0.5f,5.0f);
	}

	void OnDisable(){
		CancelInvoke("SetState");
	}
	
	void SetState(){
		// Random.Range(0,3)==1 gives one chance in three on each tick that anything happens.
		if(Random.Range(0,3)==1)
		{
			if(Random.Range(0,3)==5)
			{
				if(state == State.left){
					state = State.right;	
					deltaPos = new Vector3(5,Random.Range(15.0f,20.0f),-10);
				}else if( state == State.right){
					state = State.left;
					deltaPos = new Vector3(-5,Random.Range(15.0f,20.0f),-10);
				}
			}else 
			{			
		  		// Range(1,3) returns 1 or 2, so both show clips are equally likely. Float is
		  		// queued to resume when the show clip ends.
		  		int ran  = Random.Range(1,3);
		  		if(ran== 1){
		  			anim.CrossFade("Show1");
		  		}else{
		   			anim.CrossFade("Show2");
			 }
			    anim.CrossFadeQueued("Float"); 
			}
		}
	}

	//playershift时
	public float delayTime=1f;
	private bool isDelay=false;
	/// <summary>
	/// Calls are ignored for delayTime seconds after an accepted one. StopAllCoroutines also stops
	/// any other coroutine running on this behaviour.
	/// </summary>
	public void onPlayerShift(){
		if (isDelay) return ;
		StopAllCoroutines();
		StartCoroutine("doOnPlayerShift");
	}
	IEnumerator doOnPlayerShift(){
		isDelay = true;
		yield return new WaitForSeconds(delayTime);
		isDelay = false;
	}

	/// <summary>
	/// ChangeLayer sets only the model's descendants to Default, not its root. The model is
	/// parented under Player/Fairy with position and rotation reset and scale 1.5. For that one
	/// clone name, when IsChangeBody holds, any inactive children are switched on.
	/// </summary>
	public void onGotModel(string modelId,GameObject model){
		fairy = model;
		ChangeLayer(fairy.transform,"Default");
		model.transform.parent = GameObject.Find("Player/Fairy").transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		model.transform.localScale = Vector3.one*1.5f;
		if(model.name=="pet_7(Clone)" && PriviVelManager.getInstance().mInf!=null && PriviVelManager.getInstance().mInf.IsChangeBody()){
			for(int i=0;i<model.transform.childCount;i++){
				if(!model.transform.GetChild(i).gameObject.activeSelf)model.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
		// Enabling the component runs OnEnable, which restarts the SetState timer.
		self.enabled = true;
		self.anim = fairy.GetComponent<Animation>();
	}

	public void InitFairy(){		
		// The old model is destroyed and the component disabled before a new one is requested. If
		// mInf is null or InitFairy returns false, the component stays disabled with every invoke
		// cancelled.
		if(fairy!=null){
			Destroy(fairy);	
			self.enabled = false;
			CancelInvoke();
		}		
		bool isSuccess =false;
		if(PriviVelManager.getInstance().mInf!=null && PriviVelManager.getInstance().mInf.InitFairy(onGotModel)){
			isSuccess = true;		
		}
		if(!isSuccess){
			self.enabled = false;
			CancelInvoke();
		}
	}	
	Vector3 curTargetOffPos =Vector3.zero;
	public float curTargetX = 0f;
	float lastX=0;
	/// <summary>
	/// Recursive, so every descendant is changed, but trans itself is not.
	/// </summary>
	public void ChangeLayer(Transform trans,string layerName){
		foreach(Transform child in trans){
			child.gameObject.layer = LayerMask.NameToLayer(layerName);
			ChangeLayer(child,layerName);
		}
	}


	void LateUpdate () 
	{
		// Nothing moves or animates while playerControl.role tests false.
		if(!playerControl.role){
			return ;
		}
		// The jump and slide flags are one-shot: each set plays its animation once, and they are
		// cleared here. A jump plays Roll half the time, and Float is always queued after it.
		if(isFairyJump){			
			if(Random.Range(0,2)==0){
				anim.CrossFade("Roll");
			}			
			anim.CrossFadeQueued("Float");
			isFairyJump = false;

		}
		
		if (isFairySlide)
		{
			anim.CrossFade("Dive");
			anim.CrossFadeQueued("Float");
			isFairySlide = false;
		}
		
		Vector3 targetPos = playerControl.GetTargetPos();
		// At this point the rotation is still the one copied from the player in the previous
		// LateUpdate, because the copy happens a few lines below.
		mTransform.position = targetPos + mTransform.TransformDirection(deltaPos);


        if (isDrivingTiger)
        {
            // While driving the tiger, the fairy is raised 17 world units above the computed
            // position.
            mTransform.position = new Vector3(mTransform.position.x, mTransform.position.y+17f, mTransform.position.z);
        }

		mTransform.eulerAngles = playerControl.transform.eulerAngles;
		
		// Nothing in this class clears collisionDetected, so once set, the easing below runs every
		// frame.
		if(!collisionDetected)return;

		
		if(dir == OffSetDirection.left){	
			// Each frame the offset closes 4.5% of the remaining gap. Example: going from 0 toward
			// 15, the gap first drops below 3 after about 35 frames. dir then returns to none, and
			// the offset eases back toward zero.
			horizontalPos += (horizontalDelta-horizontalPos)*0.045f;
			if(Vector3.Distance(horizontalDelta,horizontalPos)<3){
				dir = OffSetDirection.none;					
			}
		}else if(dir == OffSetDirection.right){
			horizontalPos +=( -horizontalDelta-horizontalPos)*0.045f;
			if(Vector3.Distance(-horizontalDelta,horizontalPos)<3){
				dir = OffSetDirection.none;			
			}
		}else if(dir == OffSetDirection.up){
			horizontalPos +=( verticalDelta-horizontalPos)*0.045f;
			if(Vector3.Distance(verticalDelta,horizontalPos)<3){
				dir = OffSetDirection.none;			
			}
		}else if(dir == OffSetDirection.down){	
			horizontalPos+=( -verticalDelta-horizontalPos)*0.045f;
			if(Vector3.Distance(-verticalDelta,horizontalPos)<3){
				dir=OffSetDirection.none;
			}
		}else if(dir == OffSetDirection.none){
			horizontalPos+=(Vector3.zero-horizontalPos)*0.045f;
		}

		mTransform.position += mTransform.TransformDirection(horizontalPos);//计算碰撞后的fairy位置
	}	
	/// <summary>
	/// horizontalPos is the current eased offset, and the up and down moves also write into it.
	/// </summary>
	public Vector3 horizontalDelta = new Vector3(15f,0,0);
	public Vector3 verticalDelta = new Vector3(0,2f,0);
	public bool collisionDetected = false;
	public OffSetDirection dir;
	public Vector3 horizontalPos;
	public enum OffSetDirection
	{
		none,  
		left,
		right,
		up,
		down
	}
	void OnTriggerEnter(Collider other){
		// Casts two 80-unit forward rays from 2 below and 8 to each side of the fairy. The left
		// side is chosen if its ray is clear, otherwise the right. If neither is clear, down is
		// chosen for the listed parent names and up for any other.
		if(Master.gameState == GameState.GAMEOVER)return ;
		if(other.CompareTag("Dead_zhuangtou")){			//fairy 碰撞乌龟龙动态墙
			collisionDetected  = true;
			if(!Physics.Raycast(mTransform.position-mTransform.up*2f-mTransform.right*8f,mTransform.forward,80f)){
				dir = OffSetDirection.left;		
			}else if(!Physics.Raycast(mTransform.position-mTransform.up*2f+mTransform.right*8f,mTransform.forward,80f)){
				dir = OffSetDirection.right;
			}else if(other.transform.parent.name.Equals("shanlu_down") || other.transform.parent.name.Equals("down_s")  || other.transform.parent.name.Equals("bus") || other.transform.parent.name.Equals("xiahua_shuang")){
				dir = OffSetDirection.down;
			}else{
				dir = OffSetDirection.up;
			}
		}
	}
}
