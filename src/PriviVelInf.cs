/*
 * Declares the contract for run-time UI, guide, prop, role and life handling that gameplay code
 * calls through an interface. Query members report state such as guide mode, helmet, double coin,
 * magnet, prop time, current life, level and role id, and whether to show the shoe or snowman
 * guides. Command members show or hide panels, collect and use props, apply hurt, death and
 * revival flows, and record scores, lottery counts and red envelopes. The interface holds no
 * state, so the order of calls depends on the implementing class.
 */
using UnityEngine;

public interface PriviVelInf
{

    void DefeatBoss();

    /// <summary>
    /// Takes a load callback and also returns a bool, so a caller gets an immediate answer and a
    /// later notification.
    /// </summary>
    bool InitFairy(LoadModelCallback _callback);

    bool PauseUIActiveSelf();

    bool IsHelmet();

    bool IsFairyHelmet();

    void GuideUIHide();

    void GuideUIShow(Gesture gesture);

    void GuideUISetData(int type, int targetPath);

    bool IsGuide();

    bool IsDoubleCoin();

    bool IsPlaytimeDoubleCoin();

    bool IsMagnet();

    float GetPropTime(PropType _type);

    void StartDoubleCoin();

    void StartFlyer();

    void CollectProp(PropType propType);

    void PlayScoreAni();

    void AddLotteryNum(int num);

    void AttackObstacle(ItemType itemType);

    void KickAnimal();

    void PlayBoxAni();

    void AddSlideObstacle();

    void DestroyHelmet();

    void LoadSceneAsset();

    void ShowMainUI();

    void ScenePassed(int themeId);

    GameObject CreateRole();

    int GetRoleId();

    void ShowGameRunUI();

    void InitGameRunUIData();

    bool IsMonkeyKing();

    int GetCurLife();

    void AddCurRoleLife();

    void playPathTween(Transform trans);

    int GetCurLevel();

    void SetAwardDis(int awardDis);

    void SetSingleSurvivalCount(int singleSurvivalCount);

    void LevelInit();

    void ResetPlayInfo();

    void DisableAll();

    void AddDeadNum();

    bool IsSurrection();

    void OnSusuivalSuccuss();

    /// <summary>
    /// Both the pre-death and death screens default isShowCount to false, so the count is shown
    /// only when asked for.
    /// </summary>
    void ShowPreDieUI(bool isShowCount = false);

    void ShowDieUI(bool isShowCount = false);

    void ResumeGame();

    void AddSusuivalCount();

    void StartMagnet();

    void OnHurt();

    void SetIsGuideValue(bool isGuide);

    void ShowPanelGuideUI();

    void ShowStartGameUI();

    bool IsDropBox();

    GameObject GetSkill(string _skillTag);

    bool IsCreatePuzzle();

    void GetProp(PropType type);

    bool IsChangeBody();

    void SetGameDistances();

    void showLimitTime(float time);

    bool isJoinCompetition();

    void activtyActivity();

    void ShowMagnetHint();

    void ShowHelmetHint();

    void StopHelmetHint();

    void UseHelmetProp();

    void GetHighScoreItem(int type);

    void AddPlayerRedEnvelope(int count);

    bool IsCompetitionMode2();
    #region 任务鞋子
    /// <summary>
    /// Overloaded: one form uses the current shoes, the other checks a given shoe id.
    /// </summary>
    bool IsShoesUnlock();
    bool IsShoesUnlock(int shoesId);
    string ShoesTransName();
    string ShoesTransNameOld();
    GameObject GenerateShoeEffect();
    bool IsCurShoesCanShowOnce();
    void GetShoesShowTip();
    void SetShoesShowAndHide(GameObject obj, bool isShow);
    void SetShoesInGameId();
    #endregion
    #region 新手雪人引导
    bool IsShowSnowMan();
    void PlayerGetSnowMan();
    bool IsShowWater();
    void PlayerGetWater();
    bool IsShowFertilize();
    void PlayerGetFertilize();
    #endregion
}
