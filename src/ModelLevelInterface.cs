/// <summary>What the level-mode screens ask of the game (ModelLevelUIController.ModelLevelImpl).</summary>
public interface ModelLevelInterface
{
    void EnterModelLevel();
    void EndEndless();
    void OnGameOver(int score);
    void PlayMusic(PlayMusicID id);
    void ShowRoleCompaionPet(CallBack_Void callBack, int depth, PayPosCustom pos);
}
