/*
 * Fills one leaderboard row from a RankData and shows its avatar, reusing a cached texture or
 * downloading one and caching the result back through FaceBookManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceBookRankItemUI : MonoBehaviour, IDownTexture
{
    public Text textName;
    public Text textRank;
    public RawImage rawIcon;
    public Text textScore;

    RankData m_RankData;
    float m_Score;


    public void Init(int _rank, RankData _data)
    {
        m_RankData = _data;
        // Stored scores are shown in tenths, so 1234 displays as 123.4.
        m_Score = _data.m_ThirdUser.score / 10.0f;
        if(textRank != null)
        {
            textRank.text = _rank.ToString();
        }
        if (textScore != null)
        {
            textScore.text = m_Score.ToString();
        }
        textName.text = _data.m_ThirdUser.name;
        // The placeholder shows until a download finishes.
        rawIcon.texture = FaceBookManager.instance.m_NoIconTexture;
        if (_data.m_Texture == null)
        {            
            //设置头像
            TextureTool.DownTexture(_data.m_ThirdUser.avatar, this);
        }
        else
        {

            rawIcon.texture = _data.m_Texture;
        }

    }


    public bool IsActive()
    {
        return isActiveAndEnabled;
    }

    public void TextureComplete(string url, Texture2D texture)
    {
        // A failed download keeps the placeholder and caches nothing, so the next Init for this
        // user tries again.
        if(texture == null)
        {
            rawIcon.texture = FaceBookManager.instance.m_NoIconTexture;
            return;
        }
        rawIcon.texture = texture;
        FaceBookManager.instance.SetRankDataTexture(m_RankData.m_ThirdUser.id, texture);
    }
}
