/*
 * Declares the enumerations shared across the game for game and scene states, gameplay modes,
 * items, skills, awards, pets, payment, ad slots, UI layout and layers. Many enums add alias
 * members that reuse an earlier member's value, so aliases compare equal and share one underlying
 * integer.
 */
using UnityEngine;

public enum GameState
{
  Start,
  Pause,
  Running,
  Die,
  Resume,
  Finish,
  Loading,
  Wait,
  playEntering,
  End,
  Attenuate1,
  Invincibility,
  /// <summary>
  /// start takes Start's value of 0.
  /// </summary>
  start = Start,
  /// <summary>
  /// Every name on this line and the next takes Running's value of 2, so START equals Running and
  /// does not equal Start.
  /// </summary>
  START = Running, Run = Running, run = Running, RUNNING = Running, Play = Running, Playing = Running,
  Playing2 = Running, Gaming = Running, BATTLE = Running, 游戏进行中 = Running, 游戏中 = Running,
  /// <summary>
  /// ePause equals Pause (1) and eSuccess equals Running (2).
  /// </summary>
  ePause = Pause, eSuccess = Running,
  Dead = Die,
  win = Finish,
  waiting = Wait,
  GAMEOVER = End,
}
public enum SceneType
{
    FirstLoading,
    Demo,
}

public enum GameMode
{
  None,
  NormalRun,
  SinglePlankBridge,
  Die,
  Fly,   //飞行
  HighJump,  //自动跳到大沟上面
  MonkeyJump, //猴子偷油,够香蕉,跳
  Acc, //获得加速
  Titan, //变成大人
  BossFly, 
  Guide,
  DriveTiger, //驾驭老虎
  CaiHong, //彩虹
  FIFA, //世界杯
  RopeFlap, //跳绳
  WorldCup, //进球时刻
  Boss,
  CruiseRoad,
  Slow,
  Win,
  Atheletics3,
  BearFish,
  Story,
  Fairytales,
  SoulRaid,
  RopeFlapUrgency,
  BossShanFight,
  赶猪模式,
  伐木模式,
  滑雪模式,
  /// <summary>
  /// These aliases reuse earlier values: Normal is NormalRun (1), TigerRun is DriveTiger (11) and
  /// BossFight is Boss (16).
  /// </summary>
  Normal = NormalRun,
  TigerRun = DriveTiger,
  Monkey = MonkeyJump,
  Tutorial = Guide,
  eWorldCup = WorldCup,
  BossFight = Boss,
}

public enum ItemType
{
    Helmet = 1,   //头盔
    Magnet = 2,  //磁铁
    DoubleCoin = 3, //两倍金币
    FlyerItem = 4, //飞行
    Monkey = 5, //猴子
    Coin = 6,
    Diamond = 7,
    Apple = 8,  // 金苹果
    Lottery = 9, // 老虎机
    Role = 10,  // 奖品抽到角色
    Boss = 11,  // 召唤足球boss
    StartFlyer = 12,  // 开场飞行
    PlaytimeDoubleCoin = 13,  // 开启2倍金币
    PlayTime = 14, // 延长跑酷时间
    JumpObstacle = 15, // 变成跳跃障碍的角色
    SlideObstacle = 16, // 变成滑铲障碍的角色
    RescusiveProp = 17, // 闹钟道具
    Daijinjuan15 = 18, //黄色15元
    Melcon = 19,
    Peach = 20,
    Shoes = 21, // 跑鞋
    Pet = 22, // 宠物
    /// <summary>
    /// MONKEY is 5, the same value as Monkey.
    /// </summary>
    MONKEY = Monkey,
}

public enum SkillType
{
    无,
    开场飞行,
    免费复活,
    护盾,
    宝箱掉落,

}

public enum SPORT_PROFESSION
{
    /// <summary>
    /// Audience is 0, so an unset SPORT_PROFESSION field reads as Audience.
    /// </summary>
    Audience = 0,
    Goalkeeper = 1,
    FullBack = 2,
    PROFESSION_GOAL_KEEPER = Goalkeeper,
    PROFESSION_FULL_BACK = FullBack,
}

public enum GAME_TYPE
{
    WorldCup = 0,
    EndLess,
    WORLDCUP = WorldCup,
}

public enum VSState
{
    NO, //没玩过
    Match, //比赛
    Win,
    Lose,
    Wait,
    R_Win,
    R_Lose,
    Draw
}

public enum RunAwardType
{
    宠物,
    开场飞行,
    吸铁石,
    护盾,
    金币,
    宝箱,
    苹果,
    蜂蜜,
    排行,
}

public enum PetFeedType
{
    孵化,
    升级
}

public enum NativeAdsPos
{
    死亡复活界面 = 10,
}

public enum NodeType
{
    居中两边增加,
    左对齐向右增加,
}

public enum PayPriceType
{
    免费,
    金币钻石,
    人民币,
    碎片,
    人民币或碎片,
    金币钻石或碎片,
    人民币或金币钻石,
}

public enum PushUIDesPos
{
    None,
    MainUI,
    RoleUI,
    ShoesUI,
    ResultUI,
    PetUI
}

public enum LayerName
{
    NGUI,
    UI,
}
