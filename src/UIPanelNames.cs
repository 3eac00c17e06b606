/*
 * Holds the string each UI panel is addressed by, in a "currentUI/Name" form. ToyRewardUI and
 * TreasureChestUI pass these strings to GameHelper.ShowPanelCustom and HidePanelCustom. The
 * members are compile-time constants with no instance state, so they are used only through the
 * class name.
 */
using UnityEngine;

public class UIPanelNames
{
    public const string LOADINGUI = "currentUI/LoadingUI";
    public const string MAINUI = "currentUI/MainUI";
    public const string ROLEUI = "currentUI/RoleUI";
    public const string GAMEUI = "currentUI/GameUI";
    public const string RESURRECTIONUI = "currentUI/ResurrectionUI";
    public const string RESURRECTIONUIvivo = "currentUI/ResurrectionUIvivo";//去除分享按钮
    public const string SERVICEUI = "currentUI/ServiceUI";
    public const string ABOUTUI = "currentUI/AboutUI";
    public const string HELPUI = "currentUI/HelpUI";
    public const string ROLEUPGRADEUI = "currentUI/RoleUpgradeUI";
    public const string NEEDBUYTIPUI = "currentUI/NeedBuyTipUI";
    public const string CARDUI = "currentUI/CardUI";
    public const string RESULTUI = "currentUI/ResultUI";
    public const string VIPUI = "currentUI/VipUI";
    public const string VIPPUSHUI = "currentUI/VipPushUI";
    public const string VIPPURCHASEUI = "currentUI/VipPurchaseUI";
    public const string PETUI = "currentUI/PetUI";
    public const string SHOPUI = "currentUI/ShopUI";
    public const string PETFOODSHOPUI = "currentUI/PetFoodShopUI";
    public const string PUZZLEUI = "currentUI/PuzzleUI";
    public const string ACTIVITYINTRODUCEUI = "currentUI/ActivityIntroduceUI";
    public const string SHOESUI = "currentUI/ShoesUI";
    public const string POUNDEGGUI = "currentUI/PoundEggUI";
    public const string TREASURECHESTUI = "currentUI/TreasureChestUI";
    public const string INPUTUI = "currentUI/InputUI";
    public const string TOYREWARDUI = "currentUI/ToyRewardUI";
    public const string ACHIEVEMENTUI = "currentUI/AchievementUI";
    public const string ACHIEVEMENTREWARDUI = "currentUI/AchievementRewardUI";
    public const string GIFTROLEUI = "currentUI/GiftRoleUI";
    public const string GIFTSHOESUI = "currentUI/GiftShoesUI";
    public const string GIFTVIPUI = "currentUI/GiftVipUI";
    public const string GIFTCUPAYMONTHLYUI = "currentUI/GiftCUPayMonthlyUI";
    public const string GIFTCMPAYMONTHLYUI = "currentUI/GiftCMPayMonthlyUI";
    public const string GIFTSPECIALROLEUI = "currentUI/GiftSpecialRoleUI";
    public const string GIFTLIMITUI = "currentUI/GiftLimitUI";
    public const string REDPACKETUI = "currentUI/RedPacketUI";
    public const string PAUSEUI = "currentUI/PauseUI";
    public const string ITEMTIPUI = "currentUI/ItemTipUI";
    public const string GETPETEGGSHOWUI = "currentUI/GetPetEggShowUI";
    public const string JOINCHALLENGEUI = "currentUI/JoinChallengeUI";
    public const string CHANGEICONUI = "currentUI/ChangeIconUI";
    public const string LOADWAITUI = "currentUI/LoadWaitUI";
    public const string CHALLENGEUI = "currentUI/ChallengeUI";
    public const string CHALLENGERANKUI = "currentUI/ChallengeRankUI";
    public const string VSUI = "currentUI/VSUI";
    /// <summary>
    /// The constant is spelled RANKCHAGNEUI, and its value is "currentUI/RankChangeUI"; callers
    /// must use the constant name as written.
    /// </summary>
    public const string RANKCHAGNEUI = "currentUI/RankChangeUI";
    public const string COMPETITIONUI = "currentUI/CompetitionUI";
    /// <summary>
    /// The constant name ends in UI but the value ends in Panel; the value, not the name, is the
    /// string passed on.
    /// </summary>
    public const string COMPETITIONRESULTUI = "currentUI/CompetitionResultPanel";
    public const string CLICKRESURRECTIONUI = "currentUI/ClickResurrectionUI";// 视频复活
    public const string GUIDEUI = "currentUI/GuideUI";
    public const string LOTTERYUI = "currentUI/LotteryUI";
    /// <summary>
    /// Separate iOS entry alongside LOTTERYUI; choosing between the two is left to the caller.
    /// </summary>
    public const string LOTTERYUI_IOS = "currentUI/LotteryUI_IOS";
    public const string DIALOGUISPECIAL = "currentUI/DialogUISpecial";
    public const string IOSVIDEOGIFTUI = "currentUI/IosVideoGiftUI";
    public const string CUUSERPANEL = "currentUI/CUUserPanel";
    public const string GIFTCUPAYMONTHLYINFOUI = "currentUI/GiftCUPayMonthlyInfoUI";
    /// <summary>
    /// These _NoCharge entries are separate panels from SHOPUI and the dialogs, each with its own
    /// string.
    /// </summary>
    public const string SHOPUI_NOCHARGE = "currentUI/ShopUI_NoCharge";
    public const string DIALOGUI_NOCHARGE = "currentUI/DialogUI_NoCharge";
    public const string DIALOGUI_MONTHGIFT = "currentUI/DialogUI_MonthGift";
    public const string GIFTCMPAYMONTHLYINFOUI = "currentUI/GiftCMPayMonthlyInfoUI";
    /// <summary>
    /// This group maps UI-named constants to values ending in Panel.
    /// </summary>
    public const string LIGHTBEARUI = "currentUI/LightBearPanel";
    public const string PETGIFTUI = "currentUI/PetGiftPanel";
    public const string SUPERGIFTUI = "currentUI/SuperGiftPanel";
    public const string RESURRECTIONGIFTUI = "currentUI/ResurrectionGiftPanel";
    public const string WINTERPARTYUI = "currentUI/WinterPartyUI";
    public const string PLANTINGTREEPANEL = "currentUI/PlantingTreePanel";
    public const string VISITOTHERPLAYERHOMEPANEL = "currentUI/VisitOtherPlayerHomePanel";
    /// <summary>
    /// The constant is spelled PLANTINHLOADINGPANEL while the value reads "PlantingLoadingPanel";
    /// references must use the constant name as written.
    /// </summary>
    public const string PLANTINHLOADINGPANEL = "currentUI/PlantingLoadingPanel";
    public const string CHOOSEBUYTIPUI = "currentUI/ChooseBuyTipUI";
    public const string FRAGMENTBUYTIPUI = "currentUI/FragmentBuyTipUI";
    public const string IOSBUYLOTTERYTICKETUI = "currentUI/IosBuyLotteryTicketUI";
    public const string WHITESCREENUI = "currentUI/WhiteScreenUI";
    public const string WORLDCUPUI = "currentUI/WorldCupUI";
    public const string BUYWORLDCUPTICKETUI = "currentUI/BuyWorldCupTicketUI";
    public const string RESURRECTIONWORLDCUPUI = "currentUI/ResurrectionWorldCupUI";
    public const string LOADINGWCUI = "currentUI/LoadingWCUI";
    public const string WORLDCUPRESULTUI = "currentUI/WorldCupResultUI";
    public const string GIFTWORLDCUPROLEUI = "currentUI/GiftWorldCupRoleUI";
    public const string WATERINGSHOPUI = "currentUI/WateringShopUI";
    public const string PLANTINGBUYUI = "currentUI/PlantingBuyUI";
    public const string ALERTDIALOGUI = "currentUI/AlertDialogUI";
}
