/*
 * Groups the widget references of a roles screen into four serializable holders for the top,
 * bottom, button and pay regions. Because each class is marked Serializable, Unity can show it as
 * one nested block in the inspector when it is used as a field of a component. The classes have
 * only public fields and no behaviour, so the code that uses them must fill and read them itself.
 */
using System;
using UnityEngine;

[Serializable]
public class RolesUIPayArea{

    public GameObject rlContent;          //付费区 左
    public GameObject rlFragment;
    public UILabel labPrice;
    public UILabel labPriceInFragment;
    public UISprite spCurrency;
    public UISprite spFragment;           // 棋牌游戏 和 棋牌碎片
    public GameObject rlCurrency;         //棋牌
    public UILabel labFragment;

}
[Serializable]
public class RolesButtonArea {

    public GameObject rlContent;          //付费区 中
    public UIButton buttonBuy;
    /// <summary>
    /// luckButton has its own type, LuckButton, rather than UIButton like the other buttons here.
    /// </summary>
    public LuckButton luckButton;
    public UIButton buttonUpgrade;
    public GameObject rlNums;
    public UILabel labNums;
    public UIButton buttonRide;
    public UIButton buttonPet;
    public GameObject buttonLight;
}
[Serializable]
public class RolesBottomArea {

    public GameObject rlContent; 
    public UILabel labSkill;
    public UILabel labDesc;      //付费区 下
    public UIButton buttonStart;

    public UILabel labLevel;
    public UISprite qualitySprite;

    public UISprite[] nodes;      // 角色技能节点

    public UISprite equipSprite;                 //这三个是装备技能
    public GameObject equipPrefab;
    public GameObject equipBtn;                   //这三个是装备技能
    public UI_SpriteLabel fightValue;
    public UISprite weaponSprite;
}
[Serializable]
public class RolesTopArea {

    public GameObject rlContent; 
    public UILabel labTitle;
    public UILabel labCoin;
    public UILabel labDiamond;
    /// <summary>
    /// The lifes and hurts arrays get their lengths from whatever assigns them.
    /// </summary>
    public UISprite[] lifes;
    public UISprite[] hurts;
    public UI_TaskItem task;
}
