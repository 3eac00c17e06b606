/*
 * Declares the operations a game controller exposes to its callers, with no state of its own. It
 * covers reading run values (score, distance, life, speed, coins, run time) and switching magnet,
 * flight and shield effects. It also covers revival, map queries, layer changes and gesture input,
 * plus the entry points that start a game, open the menu, end a boss and set up maps.
 */
using UnityEngine;

public interface BearUIInf {

    int GetGameRedEnvelope();

    float GetGameScore();

    float GetGameDistance();

    int GetLife();

    void SetLife();

    float GetSpeed();

    float GetSpeedMulti();

    int GetPlayCoin();

    float GetDisCheck();

    void AddDisCheck();

    void StartVideo();

    void PlayerControlAddCoin(int value);

    bool IsShowRoadName();

    bool IsAwardMap();

    GameObject GetCurMap();

    void StartMagnet();

    void StartFly(float speed, float gravity, float time, int type = 1);

    void StopMagnet();
    #region 复活
    void SurrectionPlayer();
    #endregion

    int GetTotalMapCount();

    int GetReachItem(int id);

    void ChangeLayer(Transform tr, string str);
    #region 引导
    bool IsShowStartScene();
    #endregion
    #region 启动游戏
    void StartGame1(GAME_TYPE type);

    void StartGame();

    void OnMenu();
    #endregion
    #region 整合
    void EndBoss();

    void MapManagerInit();

    int getPassedMapCount();
    #endregion
    #region line
    void IsShowShieldParticle(bool _isShow);
    #endregion

    #region 开跑时间
    float GetRunTime();
    #endregion
    #region 引导手势
    void PlayerMove(Gesture gesture);
    #endregion
}
