/*
 * Turns an entry into this object's trigger into one call on shared singletons. PlayerControl.self
 * handles hero movement, path and boss actions, MapManager.Instance handles level flow,
 * SceneLoadManager.self handles scene changes, and PriviVelManager holds the guide interface. The
 * action field picks the branch, and only the branches that pass param on read it. The zone keeps
 * no state of its own, so each entry by the Player-tagged collider runs the chosen branch again.
 */
using UnityEngine;

/// <summary>
/// Trigger zone that fires one hero or level action when the Player-tagged collider enters. param
/// supplies the path, boss or scene index where the action needs one.
/// </summary>
public class ScriptPlayerAction : MonoBehaviour
{
    /// <summary>
    /// Chosen per placed zone; it selects exactly one branch of the switch below.
    /// </summary>
    public PlayerAction action;
    /// <summary>
    /// Defaults to 0. LockShift, DeletePath, StartBoss, LoadMap and AddTranslateMap read it; the
    /// other actions ignore it.
    /// </summary>
    public int param = 0;
    
    /// <summary>
    /// Unity calls this only when a collider enters a trigger. This object's collider must be set
    /// as a trigger, and one of the two colliders needs a Rigidbody, for the zone to fire.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Any other collider passing through the zone is ignored.
        if (other.CompareTag("Player"))
        {
            switch (action)
            {
                case PlayerAction.MoveLeft:
                    {
                        PlayerControl.self.MoveLeft();
                        break;
                    }
                case PlayerAction.MoveRight:
                    {
                        PlayerControl.self.MoveRight();
                        break;
                    }
                case PlayerAction.LockShift:
                    {
                        // param is the path value handed to the lock; UnlockShift below takes no
                        // argument.
                        PlayerControl.self.LockShiftPath(param);
                        break;
                    }
                case PlayerAction.DeletePath:
                    {
                        PlayerControl.self.DeletePath(this.param);
                        break;
                    }
                case PlayerAction.UnDeletePath:
                    {
                        PlayerControl.self.UnDeletePath();
                        break;
                    }
                case PlayerAction.UnlockShift:
                    {
                        PlayerControl.self.UnlockShift();
                        break;
                    }
                case PlayerAction.PlayAnim:
                    {
                        break;
                    }
                case PlayerAction.StartBoss:
                    {
                        // param tells PlayerControl which boss to start.
                        PlayerControl.self.StartBoss(this.param);
                        break;
                    }
                case PlayerAction.StartGuide:
                    {
                        break;
                    }
                case PlayerAction.EndGuide:
                    {
                        // The guide interface may be absent, so each use of mInf is null-checked.
                        // Even without it, the rest of this case still runs.
                        if (PriviVelManager.getInstance().mInf != null)
                        {
                            PriviVelManager.getInstance().mInf.SetIsGuideValue(false);
                            PriviVelManager.getInstance().mInf.GuideUIHide();
                        }
                        // Ending the guide stores the current position, marks the guide as done in
                        // PlayerPrefs, and unlocks the player's actions.
                        PlayerControl.self.preLocation = PlayerControl.self.transform.position;
                        PlayerPrefs.SetInt("isGuide", 1);
                        PlayerControl.self.UnLockAction();
                        MapManager.Instance.PlayEndlessTimer = 1;
                        break;
                    }
                case PlayerAction.HideStartUI:
                {
                    
                    break;
                }
                case PlayerAction.ShowStartUI: 
                {
                    if (PriviVelManager.getInstance().mInf != null) PriviVelManager.getInstance().mInf.ShowStartGameUI();

                    break;
                }
                case PlayerAction.PauseGame:  //暂停游戏
                {

                    break;
                }
                case PlayerAction.EndDriverTiger:
                {
                    PlayerControl.self.EndDriverTiger();
                    break;
                }
                case PlayerAction.LoadMap:
                {
                    // param is passed straight to SceneLoadManager as the scene to change to.
                    SceneLoadManager.self.ChangeScene(this.param);
                    break;
                }
                case PlayerAction.AddTranslateMap:
                {
                    MapManager.Instance.AddTranslateMap(this.param);
                    break;
                }
                case PlayerAction.HideGuide:
                    {
                        if (PriviVelManager.getInstance().mInf != null)
                        {
                            PriviVelManager.getInstance().mInf.GuideUIHide();
                        }
                        break;
                    }
                case PlayerAction.EndWorldCup:
                    {
                        // In the game build the scene end runs after a white screen transition.
                        // Otherwise it runs directly.
                        if (GameHelper.isGame)
                        {
                            // EndWorldCupScene is passed as a method group, not called here, so
                            // the scene end waits for the white screen to invoke it; null fills
                            // the second argument.
                            WhiteScreenUI.Show(MapManager.Instance.EndWorldCupScene, null);
                        }
                        else
                        {
                            MapManager.Instance.EndWorldCupScene();
                        }
                        break;
                    }
                case PlayerAction.EndWorldCupTutorial:
                {
                    // Shuts down the guide the same way EndGuide does. It then hands off to the
                    // World Cup tutorial end instead of saving the guide flag or unlocking
                    // actions.
                    if (PriviVelManager.getInstance().mInf != null)
                    {
                        PriviVelManager.getInstance().mInf.SetIsGuideValue(false);
                        PriviVelManager.getInstance().mInf.GuideUIHide();
                    }
                    MapManager.Instance.WorldCupTutorialEnd();
                    break;
                }
            }
        }
    }
}
