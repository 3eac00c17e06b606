/*
 * Serializable so arrays of it, such as PromotionBtn.uiItems, can be edited in the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class PromotionUIItem
{
    public Transform rectTrans;//组件
    public Vector2 nonePos;//没有公告的时候的坐标，默认为ui的初始坐标
}
