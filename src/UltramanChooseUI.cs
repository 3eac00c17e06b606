/*
 * Lets the player pick a helper. Show opens one of two panel names 1600 above the top panel's
 * depth and stores the side flag, two excluded ids and a callback on instance. RefreshPage sets
 * the tutorial finger and background alpha, replays the tween and fills chooseItems. With isRight
 * 1 it offers roles with ids from 100 upward; otherwise it offers pets with ids from 31 upward.
 * ChooseRoleId passes the pick and side to the callback and hides the panel.
 */
using UnityEngine;

[AddComponentMenu("LTUI/ChooseRole/UltramanChooseUI")]
public class UltramanChooseUI : MonoBehaviour
{
    public const string Name1 = "UltramanChoosePanel";
    public const string Name2 = "UltramanChoosePanel1";

    /// <summary>
    /// Set in OnEnable, so it refers to whichever panel was most recently enabled.
    /// </summary>
    public static UltramanChooseUI instance;
    public GameObject chooseObj;

    public TweenScale chooseAni;
    public UISprite bacSprite;
    public ChooseUltraIItem[] chooseItems;
    public GameObject spfinger;
    public UILabel title;
    
    public UILabel title2;

    public delegate void callBack_II(int id, int isRight);

    int leftRoleId = -1;
    int rightRoleId = -1;
    int isRight;
    callBack_II callBack;

    int showCount = 0;

    void OnEnable()
    {
		instance = this;
    }
	
    public static void Show(int _isRight, int _leftRoleid, int _rightRoleId, callBack_II _callBack)
    {
        UIManager.instance.ShowPanel(_isRight == 0 ? Name1 : Name2, UIManager.instance.GetTopPanelZ() + 1600);
        instance.isRight = _isRight;
        instance.leftRoleId = _leftRoleid;
        instance.rightRoleId = _rightRoleId;
        instance.callBack = _callBack;
        instance.RefreshPage();
    }

    /// <summary>
    /// Refreshs the page.
    /// </summary>
    void RefreshPage()
    {
        if (LTUIInterface.instance.IsCallUltraTutorial)
        {
            spfinger.SetActive(true);
            // The background becomes almost transparent during the tutorial and semi-dark
            // otherwise.
            bacSprite.color = new Color(0, 0, 0, 0.001f);
        }
        else
        {
            spfinger.SetActive(false); ;
            bacSprite.color = new Color(0, 0, 0, 0.2745098f);
        }

        chooseAni.ResetToBeginning();
        chooseAni.PlayForward();

        RefreshChooseIcon();
    }

    /// <summary>
    /// Refreshs the icon.
    /// </summary>
    void RefreshChooseIcon()
    {
		string myTitle = "";
        if (isRight == 1)
        {
			
			myTitle = "选择一个奥特曼帮助您!";
            title.text = myTitle;
			title2.text = myTitle;
			

            // The count excludes the current role, and rightRoleId too when set. With 5 roles and
            // rightRoleId set, showCount is 3.
            showCount = RoleManager.instance.GetRoleCount() - 1;
            if (rightRoleId != -1)
            {
                showCount--;
            }

            // tempIndex numbers the enabled items from 1 in slot order and is passed to each
            // Refresh together with showCount.
            int tempIndex = 1;
            for (int i = 0; i < chooseItems.Length; i++)
            {
                // Slot i stands for role id i + 100. It is enabled only when below the role count
                // and neither the current role nor rightRoleId.
                int tempId = i + 100;
                if (tempId != GameDataManager.getCurrentRoleId() && tempId != rightRoleId && i < RoleManager.instance.GetRoleCount())
                {
                    chooseItems[i].Refresh(tempId, true, tempIndex, showCount);
                    tempIndex++;
                }
                else
                {
                    chooseItems[i].Refresh(tempId,false, tempIndex, showCount);
                }
            }
        }
        else
        {
			
			myTitle = "选择一个宠物帮助您!";
            title.text = myTitle;
			title2.text = myTitle;
			
            // Pet count minus one for a set leftRoleId, and minus one more when a current pet id
            // above 0 exists. For example, 4 pets with both set gives 2.
            showCount = PetManager.SharedPetManager().GetPetCount();

            if (leftRoleId != -1)
            {
                showCount--;
            }
            if (GameDataManager.getCurrentPetId() > 0)
            {
                showCount--;
            }

            int tempIndex = 1;
            for (int i = 0; i < chooseItems.Length; i++)
            {


                // Slot i stands for pet id i + 31. It is enabled when in range and not equal to
                // leftRoleId or the current pet.
                int tempId = i + 31;
                if (tempId != leftRoleId && i < PetManager.SharedPetManager().GetPetCount() && tempId != GameDataManager.getCurrentPetId())
                {
                    chooseItems[i].Refresh(tempId, true, tempIndex, showCount);
                    tempIndex ++;
                }
                else
                {
                    chooseItems[i].Refresh(tempId, false, tempIndex, showCount);
                }
            }
        }
    }

    /// <summary>
    /// The callback receives the chosen id and the side flag, and the panel hides even when no
    /// callback was given.
    /// </summary>
    public void ChooseRoleId(int roleId)
    {
        if (callBack != null)
        {
            callBack(roleId, isRight);
            
        }
        HidePanel();
    }

    public void OnClose()
    {
        // Closing is blocked during the tutorial. Otherwise the panel hides with false and the
        // game resumes.
        if (LTUIInterface.instance.IsCallUltraTutorial) return;

        UIManager.instance.HidePanel(isRight == 0 ? Name1 : Name2, false);
        LTUIInterface.instance.ResumeGame();
    }

    void HidePanel()
    {
        UIManager.instance.HidePanel(isRight == 0 ? Name1 : Name2);
    }

}
