/*
 * Brings a level piece into motion once the player comes within activeDis ahead of it. The piece
 * then slides along the target offset with optional acceleration, spins about one of its own axes,
 * or stays still, and can release a frozen animation clip. OnEnable freezes the clip. Update waits
 * for the distance check, then Init fixes the motion parameters, and the per-frame movers run
 * until a slide ends. Serialize and Deserialize copy the tuning fields to and from
 * BuildComponentInfo.
 */
using UnityEngine;

public class BuildComponent : MonoBehaviour {

	public MoveType moveType;
	public RotateType rotateType;
	public AnimType animType;
	public Vector3 target;
	public float speed;
	public float acceration;
	public float activeDis;
	public Animation anim;
	public ObstacleAnimClip animClip;
	private Transform trans;
	private Transform playerTrans;
	private bool showEffect;
	private bool isMoveEnd;
	private Vector3 direction;
	private float startSpeed;
	private Vector3 startPos;
	private Vector3 tmpPos;

	public enum MoveType{
		两点移动,
		旋转,
		静止
	}

	public enum RotateType{
		X轴,
		Y轴,
		Z轴
	}

	public enum AnimType{
		无,
		暂停后播放一次
	}

	void Awake(){
		trans = transform;
	}

	void OnEnable(){
		InitAnim();
	}
	/// <summary>
	/// Clearing these flags lets a reused object wait for the player and move again after it is
	/// re-enabled.
	/// </summary>
	void OnDisable(){
		showEffect = false;
		isMoveEnd = false;
	}

	/// <summary>
	/// Shows the clip's first frame without advancing it (time 0, speed 0) until UpdateAnim
	/// restarts it at animClip.speed.
	/// </summary>
	void InitAnim(){
		if(animType == AnimType.暂停后播放一次){
			if(anim != null && !animClip.name.Equals("")){
				anim[animClip.name].time = 0;
				anim[animClip.name].speed = 0;
				anim.Play(animClip.name);
			}
		}
		isPlayAnim = false;
	}

	/// <summary>
	/// Runs once, on activation. For 两点移动, startPos is the end of the slide: the current position
	/// plus target. For 旋转, the axis is taken from the object's orientation at that moment.
	/// </summary>
	void Init(){
		if(moveType == MoveType.两点移动){
			direction = target.normalized;
			startSpeed = speed;
			startPos = trans.position + target;
		}else if(moveType == MoveType.旋转){
			switch(rotateType){
			case RotateType.X轴:
				direction = trans.right;
				break;
			case RotateType.Y轴:
				direction = trans.up;
				break;
			case RotateType.Z轴:
				direction = trans.forward;
				break;
			}
		}
	}

	void Update(){
		if(moveType == MoveType.静止 && animType == AnimType.无)return;
		if(!showEffect){
			if(playerTrans == null){
				playerTrans = PlayerControl.self.tr;
			}
			// Activates when the piece is activeDis or less ahead of the player, measured along
			// the player's forward direction.
			if(Vector3.Dot(playerTrans.forward, trans.position - playerTrans.position) <= activeDis){
				showEffect = true;
				Init();
			}
		}else if(!isMoveEnd){
			switch(moveType){
			case MoveType.两点移动:
				UpdateMoveTowards();
				break;
			case MoveType.旋转:
				UpdateRotation();
				break;
			}
			UpdateAnim();
		}
	}
	
	private bool isPlayAnim = false;
	void UpdateAnim(){
		if(animType == AnimType.暂停后播放一次){
			if(!isPlayAnim){
				isPlayAnim = true;
				if(anim != null && !animClip.name.Equals("")){
					anim[animClip.name].speed = animClip.speed;
					anim[animClip.name].wrapMode = WrapMode.Once;
					anim.Play(animClip.name);
				}
			}
		}
	}

	void OnDrawGizmos(){
		if(moveType == MoveType.两点移动){
			Color preColor = Gizmos.color;
			Gizmos.color = Color.yellow;
			if(showEffect){
				Gizmos.DrawLine(startPos - target, startPos);
			}else{
				Gizmos.DrawLine(transform.position, transform.position + target);
			}
			Gizmos.color = preColor;
		}
	}

	void UpdateMoveTowards(){
		float curDistance = 0;
		if(acceration == 0){
			curDistance = startSpeed * Time.deltaTime;
		}else{
			// Constant-acceleration step: s = v·dt + a·dt²/2, then v += a·dt. For example, v 4, a
			// 2 and dt 0.5 give 2.25 units this frame, and v is 5 on the next frame.
			curDistance = startSpeed * Time.deltaTime + acceration * Mathf.Pow(Time.deltaTime, 2) / 2;
			startSpeed += acceration * Time.deltaTime;
		}
		tmpPos = trans.position + direction * curDistance;
		// A non-positive projection means this step would reach or pass the end point, so the
		// piece snaps to it and stops moving.
		if(Vector3.Dot(direction, startPos - tmpPos) <= 0){
			trans.position = startPos;
			isMoveEnd = true;
		}else{
			trans.position = tmpPos;
		}
	}

	void UpdateRotation(){
		// speed is in degrees per second, about an axis in world space.
		trans.Rotate(direction, speed * Time.deltaTime, Space.World);
	}

	public void Serialize(BuildComponentInfo info){
		info.moveType = (int)moveType;
		info.rotateType = (int)rotateType;
		info.target = target;
		info.speed = speed;
		info.acceration = acceration;
		info.activeDis = activeDis;
		info.animClip = animClip;
	}
	
	public void Deserialize(BuildComponentInfo info){
		moveType = (MoveType)info.moveType;
		rotateType = (RotateType)info.rotateType;
		target = info.target;
		speed = info.speed;
		acceration = info.acceration;
		activeDis = info.activeDis;
		animClip = info.animClip;
	}
}
