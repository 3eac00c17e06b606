/*
 * Fills one leaderboard row from a ChallengeUserInfo and compares its rank with the player's own
 * entry to choose the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChallengeRankUIItem : MonoBehaviour
{
	public Image imgRank;
	public Text textRank;
	public Image imgIcon;
	public Text textName;
	public Text textScore;
	public Image imgBackGround;
	
	[HowinInspectorLabel("第一名标志图片")]      public Sprite m_Rank1;
    [HowinInspectorLabel("第二名标志图片")]      public Sprite m_Rank2;
    [HowinInspectorLabel("第三名标志图片")]      public Sprite m_Rank3;


    public void Refresh(ChallengeUserInfo challengeInfo,ChallengeUserInfo mchallengeInfo)
    {
        if (challengeInfo == null)
            return;
        if (mchallengeInfo == null)
            return;

        // A row matching the player's rank uses the player icon; other rows get a portrait number
        // saved per type and user id, so type 2 and user abc read key 2abc.
        if (challengeInfo.rank == mchallengeInfo.rank)
        {
            ImageUtil.SetSprite(imgIcon, ChallengeManager.instance.m_PlayerIcon);
        }
        else
        {
            int iSeed = PlayerPrefs.GetInt(((int)ChallengeManager.instance.m_ChallengeType).ToString() + challengeInfo.userId);
            // Zero means nothing is stored, so a portrait from 1 to 6 is drawn, since the integer
            // upper bound is exclusive, and handed to AddUids.
            if (iSeed == 0) {
                iSeed = UnityEngine.Random.Range(1, 7);
                ChallengeManager.instance.AddUids(challengeInfo.userId, iSeed, ChallengeManager.instance.m_ChallengeType);
            }
            ImageUtil.SetSprite(imgIcon, "portrait" + iSeed);
        }
        textName.text = challengeInfo.nickName ?? "";
        textScore.text = challengeInfo.score ?? "";
        imgRank.gameObject.SetActive(false);
        textRank.gameObject.SetActive(false);
        if (challengeInfo.mySelf)
		{
			imgBackGround.color = new Color32(248, 138, 0, 255);
		}
		else
		{
			imgBackGround.color = Color.white ;
		}
        // Ranks 1 to 3 show a medal sprite; any other rank, including 0, shows its number as text.
        if (challengeInfo.rank == 1)
        {
            imgRank.gameObject.SetActive(true);
            ImageUtil.SetSprite(imgRank, m_Rank1.name);
		}
		else if (challengeInfo.rank == 2)
        {
			imgRank.gameObject.SetActive(true);
			ImageUtil.SetSprite(imgRank, m_Rank2.name);
		}
		else if (challengeInfo.rank == 3)
        {
			imgRank.gameObject.SetActive(true);
			ImageUtil.SetSprite(imgRank, m_Rank3.name);
		}
		else
        {
			textRank.gameObject.SetActive(true);
			textRank.text = challengeInfo.rank.ToString();
		}
    }
}
