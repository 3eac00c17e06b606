/*
 * Ad placement positions with explicit values 1 and 2, sent to GMGSDK as ints.
 */
using UnityEngine;

public enum LTAdPos
{
    选人界面 =1,
    翻牌界面 = 2,
}
