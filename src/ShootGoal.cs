/*
 * Runs the goal-shot stage on ShootBallBase's hooks. Starting detaches the football from the
 * player and fires the shot. A success during a game shows the World Cup win. Finishing restores
 * Normal mode, the follow camera and player control, behind a white-screen transition when in a
 * game.
 */
using UnityEngine;
public class ShootGoal : ShootBallBase 
{
	protected override void OnEnter()
	{

	}
	
	protected override void OnStart()
	{
		// The ball is unparented before the shot so it no longer moves with the player.
		PlayerControl.self.football.transform.parent=null;
		StartShootBall();
	}
	
	protected override void OnResult(bool isSuccess)
	{
		if(isSuccess)
		{
			if(GameHelper.isGame)
			{
				GameUI.instnce.Endless_ShowWorldCupWin();
			}
		}
	}

	protected override void OnFinish(){
		if(GameHelper.isGame)
		{
			WhiteScreenUI.Show(GameFinished, null);
		}
		else
		{
			GameFinished();
		}
	}

	protected override void OnExit()
	{
	}

	private void GameFinished()
	{
		MapManager.Instance.EndWorldCupScene();
		
		Master.gameMode = GameMode.Normal;

		m_camera.gameObject.SetActive(false);
		CameraFollow.self.cam.gameObject.SetActive(true);
		PlayerControl.self.UnlockShift();
		PlayerControl.self.UnLockAction();
	}
}
