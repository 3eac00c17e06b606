/*
 * Serializable settings for one boss: type, scene id and random spawn chance.
 */
using System;
using UnityEngine;

[Serializable]
public class BossInfo
{
    public BossType bossType;
    public int createBossSceneId = 1;

    //随机生成boss时的概率
    public int createBossProbability = 50;
}
