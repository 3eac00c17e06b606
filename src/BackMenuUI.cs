/*
 * Dialog for leaving a run. OnClose only dismisses it. OnConfirm credits the round's gold, hides
 * every in-game panel, and then shows the monster-mode result panel or loads the menu scene and
 * opens MainUI once the scene has loaded.
 */
using UnityEngine;
using System.Collections;

public class BackMenuUI : MonoBehaviour
{
    public void OnClose()
	{
		UIManager.instance.HidePanel ("BackMainPanel",false);
	}

	public void OnConfirm()
	{
        // The reward is added before the panels close; AddReward does nothing in the monster mode.
        AddReward();
		UIManager.instance.HidePanel ("GamePausePanel",false);
		UIManager.instance.HidePanel ("ModelLevelGamePanel", false);
		UIManager.instance.HidePanel ("GameRunPanel", false);
        
		UIManager.instance.HidePanel ("BackMainPanel",false);

        if (LTUIInterface.instance.mInf.isTutorial())
        {
            UIManager.instance.HidePanel("TutorialPanel", false);
        }
        if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {
            UIManager.instance.ShowPanel("MonsterModelResultPanel");
        }
        else
        {
            LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        }
	}

    private void AddReward()
    {
        if (LTUIInterface.instance.gameModel != GameModel.怪兽大乱斗)
        {
            // Adds this single round's gold amount to item 2.
            ItemManager.instance.AddItem(2, LTUIInterface.instance.GetPlayerSingleRoundCurrency(ItemID.GOLD));
        }
    }

    /// <summary>
    /// Passed to GotoMenuScene as its callback, so it runs after the menu scene is loaded.
    /// </summary>
    void OnMenuLoaded()
	{
        Debug.Log("PauseUI  :  OnMenuLoaded");
		MainUI.Show ();
	}

    IEnumerator UpdateRole()
    {
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("Start").SendMessage("UpdateBoatAndRoles", LTUIInterface.instance.GetSelectedRoleId(), SendMessageOptions.DontRequireReceiver);
    }
}
