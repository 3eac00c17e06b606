/*
 * A track trigger that shows a gesture guide through PriviVelManager's mInf when the Player
 * enters, records a respawn point, and hides the guide once the expected action is done. type
 * picks the rule: 1 chooses a left or right arrow from curPath versus targetPath and hides when
 * the lanes match; 2 and 3 show gestrue only on targetPath; 4 shows it only off targetPath; any
 * other value always shows it. Update acts only after entry, while the pause UI is hidden and the
 * game state is RUNNING.
 */
using UnityEngine;

public class ShowGuide : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	public int targetPath=0;
	public int type=0;	
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			if(PriviVelManager.getInstance().mInf!=null && !PriviVelManager.getInstance().mInf.PauseUIActiveSelf() && Master.gameState == GameState.RUNNING){
				// A down guide is also dismissed when the shield is active, using the same steps
				// as HideGuideUI.
				if(gestrue == Gesture.down  && PropManager.instance.m_PropUseState.isShield) {
					PlayerControl.self.UnLockAction();
					Master.gameState = GameState.RUNNING;
					PriviVelManager.getInstance().mInf.GuideUIHide();	
					isActive = false;
				} else {
					// Type 1 finishes when the player reaches the target lane. Every other type
					// finishes when the current gesture id equals gestrue.
					if(type == 1)
					{
						if(PlayerControl.self.curPath == targetPath)
						{
							HideGuideUI();
						}
					}
					else 
					{
						if (PlayerControl.self.GetGestureId () == gestrue) {
							HideGuideUI();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clearing isActive last stops Update from checking again until the next trigger entry.
	/// </summary>
	void HideGuideUI(){
		PlayerControl.self.UnLockAction();
		Master.gameState = GameState.RUNNING;
		PriviVelManager.getInstance().mInf.GuideUIHide();	
		isActive = false;	
	}

	/// <summary>
	/// Set on entry even when mInf is null, but Update then does nothing because its condition
	/// requires mInf.
	/// </summary>
	bool isActive = false;
	public Gesture gestrue;
	void OnTriggerEnter(Collider other){		
		if (other.CompareTag ("Player")) {
			isActive = true;
			if(PriviVelManager.getInstance().mInf != null)
			{
				if(type == 1)
				{
					// Example: curPath 2 with targetPath 1 shows Gesture.left; curPath 0 shows
					// Gesture.right; equal lanes hide the guide.
					if(PlayerControl.self.curPath > targetPath)
					{
						PriviVelManager.getInstance().mInf.GuideUIShow(Gesture.left);
					}
					else if(PlayerControl.self.curPath < targetPath)
					{
						PriviVelManager.getInstance().mInf.GuideUIShow(Gesture.right);
					}
					else{
						PriviVelManager.getInstance().mInf.GuideUIHide();	
					}
					PriviVelManager.getInstance().mInf.GuideUISetData(type,targetPath);
				}else if(type == 2)
				{
					if(PlayerControl.self.curPath == targetPath)
						PriviVelManager.getInstance().mInf.GuideUIShow(gestrue);
					else
						PriviVelManager.getInstance().mInf.GuideUIHide();	

					PriviVelManager.getInstance().mInf.GuideUISetData(type,targetPath);
				}else if(type == 3)
				{
					if(PlayerControl.self.curPath == targetPath)
						PriviVelManager.getInstance().mInf.GuideUIShow(gestrue);
					else
						PriviVelManager.getInstance().mInf.GuideUIHide();	
				}else if (type == 4)
				{
					if(PlayerControl.self.curPath != targetPath)
					{
						PriviVelManager.getInstance().mInf.GuideUIShow(gestrue);
					}
					else{
						PriviVelManager.getInstance().mInf.GuideUIHide();	
					}
				}
				else 
				{
					PriviVelManager.getInstance().mInf.GuideUIShow(gestrue);	
				}
			}
			// The respawn point is 10 units behind the player along its forward, together with its
			// current lane. It is recorded even when mInf is null.
			PlayerControl.self.surrectionPoint = PlayerControl.self.transform.position - PlayerControl.self.transform.forward*10;
			PlayerControl.self.surrectionPath = PlayerControl.self.curPath;
		}
	}
}
