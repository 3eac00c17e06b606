/// <summary>
/// The game's side of ModelLevelInterface, set into ModelLevelUIController at boot (DataController):
/// the sounds of the shared buttons, entering the level mode or an endless run, the end of a
/// match, and the role/companion/pet pack offer.
/// </summary>
public class ModelLevelInfImpl : ModelLevelInterface
{
    public void PlayMusic(PlayMusicID id)
    {
        switch (id)
        {
            case PlayMusicID.获得奖励: MusicManager.instance.PlayStarReward(); break;
            case PlayMusicID.切换界面: MusicManager.instance.PlayChangePage(); break;
            default: MusicManager.instance.PlayButtonClick(); break;
        }
    }

    public void EnterModelLevel()
    {
        LTUIInterface.instance.gameModel = GameModel.LevelModel;
        LTUIInterface.instance.GotoGameScene();
    }

    public void EndEndless()
    {
        LTUIInterface.instance.GotoEndlessScene(LTUIInterface.instance.CurEndlessType);
    }

    public void OnGameOver(int score)
    {
        ResultUI.Show();
    }

    /// <summary>Offers the first of the role, companion and pet packs not bought yet; callBack runs when it closes.</summary>
    public void ShowRoleCompaionPet(CallBack_Void callBack, int depth, PayPosCustom pos)
    {
        CallBack_Void_B onClose = _ => { if (callBack != null) callBack(); };
        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_ROLE_TIME_PACKAGE).isGet())
            UIPackageRole.Show(pos, onClose);
        else if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_COMPANION_TIME_PACKAGE).isGet())
            UIPackageCompanion.Show(pos, onClose);
        else if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_PET_TIME_PACKAGE).isGet())
            UIPackagePet.Show(pos, onClose);
        else if (callBack != null)
            callBack();
    }
}
