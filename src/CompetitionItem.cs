/*
 * Fills one rank-list row's rank, name and score labels from an AldeniaUserInfo; a null info
 * leaves the row's texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One row of the competition's rank list.</summary>
public class CompetitionItem : MonoBehaviour
{
    public Text textRank;
    public Text textName;
    public Text textScore;

    public void setData(AldeniaUserInfo info)
    {
        if (info == null) return;
        textRank.text = info.rank.ToString();
        textName.text = info.nickName;
        textScore.text = info.score;
    }
}
