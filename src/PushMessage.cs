/*
 * Serializable record of one push offer: the level, hero, equipment, pet, skin or rider it points
 * to, which gift or random reward kind it is, and its push time and probability.
 */
using UnityEngine;
using System;

[Serializable]
public class PushMessage
{
    public int id = 0; //每个信息有一个自己的id    
    public int levelId = 0;//每个信息可以将用户带入不同的关卡
    public int roleId = 0;//每个信息可以为用户推荐英雄
    public int equipId = 0;//每个信息可以为用户推荐装备
    public int petId = 0;//每个信息可以为用户推荐宠物
    public int skinId = 0;//每个信息可以为用户推荐时装
    public int riderId = 0;//每个信息可以为用户推荐坐骑

    /// <summary>
    /// These gift and random flags are ints rather than bools, and each starts at 0.
    /// </summary>
    public int isRoleGift = 0;//是否为英雄礼包
    public int isPetGift = 0;//是否为宠物礼包
    public int isRiderGift = 0;//是否为坐骑礼包
    public int isPropGift = 0;//是否为道具礼包

    public int isRandomRole = 0;//随机一个英雄
    public int isRandomPet = 0;//随机一个宠物
    public int isRandomRider = 0;//随机一个坐骑
    public int isRandomSkin = 0;//随机一个时装


    public int pushTime = 0; //推送时间
    public float pushRate = 0; //推送概率

    public PushBuyType pushType = PushBuyType.None;
    public string positionDes = "";
    public int itemIdOrDegree = 0;
    public string cardDes = "";
    public int priceId = 0;

    public void Init()
    {


    }


}
