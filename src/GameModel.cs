/*
 * Game mode identifiers numbered one through six, leaving zero unnamed.
 */
using UnityEngine;
public enum GameModel
{
    NormalType = 1,
    LevelModel = 2,
    活动 = 3,
    怪兽大乱斗 = 4,
    无尽模式 = 5,
    无尽塔防模式 = 6
}
