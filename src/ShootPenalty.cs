/*
 * Runs a penalty dribble-and-shoot stage on ShootBallBase's hook methods. OnEnter moves the stage
 * so startPoint sits at the world origin, puts the player there and shows one obstacle group
 * chosen by role and promotion level. It also records the football's holder transforms. OnStart
 * shoots and spends a shot chance. OnFinish either shows the final result or sends ResetGame
 * through a white-screen transition. ResetGame relies on the holder transforms recorded in
 * OnEnter, so OnEnter must run first.
 */
using UnityEngine;

/// <summary>
/// Serializable so Unity can show and store lists of these type and rate pairs in the inspector.
/// </summary>
[System.Serializable]
public class ShootInRate
{
    public ShootBallType type;
    public float rate;
}

public class ShootPenalty : ShootBallBase 
{
	public Transform startPoint;

	/// <summary>
	/// These are six pools, one per role and difficulty. ShowObstacle activates a single group from
	/// the pool that matches the current role and level.
	/// </summary>
	public ObstacleGroup[] obstaclesBearEasy;
	
	public ObstacleGroup[] obstaclesBearMedium;

	public ObstacleGroup[] obstaclesBearHard;

	public ObstacleGroup[] obstaclesQiangEasy;
	
	public ObstacleGroup[] obstaclesQiangMedium;

	public ObstacleGroup[] obstaclesQiangHard;

	public float playerSpeed=200;

	/// <summary>
	/// This is the group now shown. HideObstacle puts its obstacles back and clears this field.
	/// </summary>
	private ObstacleGroup curObstacleGroup;

	/// <summary>
	/// When set, OnFinish shows the result screen instead of resetting for another attempt.
	/// </summary>
	private bool isGameOver = false;

	/// <summary>
	/// These are the local poses of the football's grandparent and the level above it, captured in
	/// OnEnter and written back in ResetGame.
	/// </summary>
	private Vector3 ballParentPos;
	private Quaternion ballParentRot;

	private Vector3 ballparent2Pos;
	private Quaternion ballParent2Rot;
	
	protected override void OnEnter()
	{
        PlayerControl.self.CreateFootball();
		PlayerControl.self.curSpeed = playerSpeed;
		// The state is Loading while the stage is built and switches to Play once setup ends.
		Master.gameState=GameState.Loading;

		MapManager.Instance.SetWorldCupDribbleMode();

		// For startPoint as a direct child at unit scale, this puts startPoint at the origin. For
		// example, local (0,0,50) with no rotation puts the stage at (0,0,-50).
		transform.position = -(transform.rotation * startPoint.localPosition);

		PlayerControl.self.tr.position = startPoint.position;
		PlayerControl.self.curPath = 0;
		PlayerControl.self.curOffX = 0;
		GameUI.instnce.ShowEnergyProgress(false);

		ShowObstacle();

		// This skin width applies only to this stage. OnExit writes back
		// PlayerControl.self.skinWidth.
		PlayerControl.self.controller.skinWidth=0.08f;

		
		// The holders are captured after CreateFootball so ResetGame can undo any movement during
		// a shot.
		ballParentPos = PlayerControl.self.football.transform.parent.parent.localPosition;
		ballParentRot = PlayerControl.self.football.transform.parent.parent.localRotation;

		ballparent2Pos = PlayerControl.self.football.transform.parent.parent.parent.localPosition;
		ballParent2Rot = PlayerControl.self.football.transform.parent.parent.parent.localRotation;


		
		if(MusicManager.self)
			MusicManager.self.PlayWorldCupBackMusic();
		
		Master.gameState=GameState.Play;
		PlayerControl.self.modeCtrl.ani.Play("Idle");
		CameraFollow.self.Init();
	}

	protected override void OnExit()
	{
		HideObstacle();
		if(PlayerControl.self.controller)
		{
			PlayerControl.self.controller.skinWidth=PlayerControl.self.skinWidth;
		}
	}
	
	protected override void OnStart()
	{
		PlayerControl.self.football.transform.parent=null;
		StartShootBall();

		// A false result from RoleShootChance makes OnFinish show the result screen instead of
		// resetting.
		isGameOver = !GameUI.instnce.RoleShootChance(isShootGoal);
	}
	
	protected override void OnResult(bool isSuccess)
	{
		GameUI.instnce.RefreshTitle();
	}

	protected override void OnFinish(){
		if(isGameOver)
		{
			GameUI.instnce.ShowTheShootResult();
		}
		else
		{
			// WhiteScreenUI receives ResetGame as the callback for the next attempt.
			WhiteScreenUI.Show(ResetGame, null);
		}
	}

	private void ShowObstacle()
	{
		// Every group is deactivated first so only the chosen one stays visible.
		HideAllObstacleGameObjects();
		// Level 0 picks easy and 1 picks medium. Any other value, including negatives, picks hard.
		int level = DataController.instance.WorldCupPromotionLevel;
		if(!PlayerControl.self.IsRoleQiang())
		{
			//熊
			if(level == 0)
			{
				// The tutorial always uses group 0 for a fixed layout. Otherwise any index below
				// Length is picked, and an empty array yields 0, which ShowObstacle ignores.
				if(obstaclesBearEasy!=null)
					ShowObstacle(obstaclesBearEasy,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesBearEasy.Length));
			}
			else if(level == 1)
			{
				if(obstaclesBearMedium!=null)
					ShowObstacle(obstaclesBearMedium,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesBearMedium.Length));
			}
			else
			{
				if(obstaclesBearHard!=null)
					ShowObstacle(obstaclesBearHard,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesBearHard.Length));
			}
		}
		else
		{
			//强
			if(level == 0)
			{
				if(obstaclesQiangEasy!=null)
					ShowObstacle(obstaclesQiangEasy,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesQiangEasy.Length));
			}
			else if(level == 1)
			{
				if(obstaclesQiangMedium!=null)
					ShowObstacle(obstaclesQiangMedium,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesQiangMedium.Length));
			}
			else
			{
				if(obstaclesQiangHard!=null)
					ShowObstacle(obstaclesQiangHard,MapManager.Instance.isWorldCupTutorial ? 0 : Random.Range(0,obstaclesQiangHard.Length));
			}
		}
	}

	private void ResetGame()
	{
		// Swaps the stage camera back to the follow camera before the player is repositioned.
		m_camera.gameObject.SetActive(false);
		CameraFollow.self.cam.gameObject.SetActive(true);

		PlayerControl.self.ResetFootball();
		
		PlayerControl.self.tr.position = startPoint.position;

		CameraFollow.self.Init();

		PlayerControl.self.curOffX=0;
		PlayerControl.self.curPath = 0;
		PlayerControl.self.isGrounded=true;
		PlayerControl.self.isJump=false;
		PlayerControl.self.UnlockShift();
		PlayerControl.self.UnLockAction();

		ShowTutorial();

		// HideObstacle runs before ShowObstacle, so the previous group's obstacles are put back
		// before a new group is picked.
		HideObstacle();
		ShowObstacle();
		Master.gameMode = GameMode.Normal;

		AddActions();

		// The goalkeeper returns to its local origin and plays its idle clip.
		isGoalKeeperMove = false;
		goalKeeper.transform.localPosition = Vector3.zero;
		goalKeeperAnim.Play("守门待机");
		GameUI.instnce.UpdateShootTimes();
		
		
		
		Master.gameState=GameState.Play;
		PlayerControl.self.modeCtrl.ani.Play("Idle");

		// Restores the holder poses captured in OnEnter.
		PlayerControl.self.football.transform.parent.parent.localPosition = ballParentPos;
		PlayerControl.self.football.transform.parent.parent.localRotation = ballParentRot;
		
		PlayerControl.self.football.transform.parent.parent.parent.localPosition = ballparent2Pos;
		PlayerControl.self.football.transform.parent.parent.parent.localRotation = ballParent2Rot;
	}

	void ShowObstacle(ObstacleGroup[] obstacles,int obstacleId)
	{
		// An out-of-range id, such as 0 for an empty array, shows nothing and leaves
		// curObstacleGroup unchanged.
		if(obstacleId<obstacles.Length)
		{
			curObstacleGroup = obstacles[obstacleId];
			curObstacleGroup.gameObject.SetActive(true);
			curObstacleGroup.ShowObstacles();
		}
	}
	
	void HideObstacle()
	{
		if(curObstacleGroup!=null)
		{
			// Obstacles are put back before their group is deactivated.
			curObstacleGroup.PutbackObstacles();
			curObstacleGroup.gameObject.SetActive(false);
			curObstacleGroup = null;
		}
		
		
	}

	void HideAllObstacleGameObjects()
	{
		HideObstacleGameObjects(obstaclesBearEasy);
		HideObstacleGameObjects(obstaclesBearMedium);
		HideObstacleGameObjects(obstaclesBearHard);
		
		HideObstacleGameObjects(obstaclesQiangEasy);
		HideObstacleGameObjects(obstaclesQiangMedium);
		HideObstacleGameObjects(obstaclesQiangHard);
	}

	void HideObstacleGameObjects(ObstacleGroup[] obstacles)
	{
		// A null pool is skipped.
		if(obstacles!=null)
		{
			for(int i=0; i<obstacles.Length; i++)
			{
				obstacles[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetGameOver()
	{
		// The tutorial never ends the game. Otherwise a chance is spent with false, and isGameOver
		// follows the result.
		if(MapManager.Instance.isWorldCupTutorial)
		{
			isGameOver = false;
		}
		else
		{
			isGameOver = !GameUI.instnce.RoleShootChance(false);
		}
	}
}
