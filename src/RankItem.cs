/*
 * Fills one leaderboard row with rank, name and score from an AldeniaUserInfo. A null name or
 * score shows as empty text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour {
    
    public Text textRank;
    public Text textName;
    public Text textScore;

    public void Refresh(AldeniaUserInfo _data)
    {
        // Concatenating with "" turns the rank into its string form.
        textRank.text = "" + _data.rank;
        textName.text = _data.nickName==null?"":_data.nickName;
        textScore.text = _data.score == null ? "" : _data.score;
    }
}
