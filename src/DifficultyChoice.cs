/*
 * Lets the player pick between two difficulties and highlights the matching background; the choice
 * lives in LTUIInterface.UIGameDifficulty as 2 for easy and 1 for hard. Show records where the
 * panel was opened from and marks a difficulty as chosen. Close hides the panel and uses that
 * origin to pick which RolesUI entry point to call.
 */
using UnityEngine;

/// <summary>
/// 选择游戏难度
/// </summary>
public class DifficultyChoice : MonoBehaviour {
    public const string Name = "DifficultyChoicePanel";

    public GameObject bac1;//easy亮图片
    public GameObject bac2;//困难亮图片

    public static DifficultyChoice instance;
    public OpenEggFrom from;

    void Awake()
    {
        instance = this;

    }

    public static void Show(OpenEggFrom _from)
    { 
        UIManager.instance.ShowPanel(Name);
        instance.from = _from;
        LTUIInterface.instance.HasChooseDifficult = true;
        instance.RefreshBac();
    }

    /// <summary>
    /// 选择简单
    /// </summary>
    public void SetEasy()
    { 
        LTUIInterface.instance.UIGameDifficulty = 2;
        RefreshBac();

    }
    /// <summary>
    /// 选择困难模式
    /// </summary>
    public void SetDifficult()
    { 
        LTUIInterface.instance.UIGameDifficulty = 1;
        RefreshBac();
    }

    /// <summary>
    /// 刷新选择图片
    /// </summary>
    public void RefreshBac()
    {
        // Any value other than 2 lights the hard image, so an unset or unexpected difficulty shows
        // as hard.
        if (LTUIInterface.instance.UIGameDifficulty == 2)
        {
            bac1.SetActive(true);
            bac2.SetActive(false);
        }
        else
        {
            bac1.SetActive(false);
            bac2.SetActive(true);
        }
    }

    /// <summary>
    /// 确认难度
    /// </summary>
    public void Close()
    {
        UIManager.instance.HidePanel(Name);
 
        // Normal does nothing after hiding; origins not listed here fall through to StartGame.
        if (from == OpenEggFrom.Normal)
        { 
           
        }
        else if (from == OpenEggFrom.Activity)
        {
            RolesUI.instance.EnterActivity(); 
        }
        else if (from == OpenEggFrom.Endless)
        {
            RolesUI.instance.EnterEndless();
        }
        else if (from== OpenEggFrom.TowerEndless)
        {
            RolesUI.instance.EnterTowerEndless();
        }
        else
        {
            RolesUI.instance.StartGame();
        }

         
      
    }
   
    
    
    
   
  
}
