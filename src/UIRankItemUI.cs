/*
 * Displays one rank row. BindData fills the labels from an ActivityRankItem, or shows dashes for
 * null. It keeps the item so the row's challenge action passes it to UICompetitionPanel.instance.
 */
using UnityEngine;
public class UIRankItemUI : MonoBehaviour {

    public UILabel labNickName;
    public UILabel labAttack;
    public UILabel labScore;
    public UILabel labRank;
    public UISprite spAvatar;

    private ActivityRankItem mBindData;

    public void BindData(ActivityRankItem item)
    {
        mBindData = item;
        if (item == null)
        {
            labNickName.text = "-";
            labAttack.text = "-";
            labScore.text = "-";
            labRank.text = "-";
        }
        else
        {
            labNickName.text = item.nickName;
            // The player's own row shows the current fight value; the others show the ranked user's.
            labAttack.text = "" + (item.isMine ? RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).FightValue : item.attack);
            labScore.text = "" + item.score;
            // A rank of 99999999 shows placeholder text instead of the number.
            labRank.text = item.rank == 99999999 ? "暂无" : ("" + item.rank);
			if(spAvatar != null){
				spAvatar.spriteName = UIAvatarManager.GetAvatar(item.avatarId).spriteName;
				spAvatar.MakePixelPerfect();
			}
        }
    }

    public void OnChanllenge()
    {
        // Passes the bound item, which is null for a row showing dashes.
        UICompetitionPanel.instance.OnChanllenge(mBindData);
    }

}
